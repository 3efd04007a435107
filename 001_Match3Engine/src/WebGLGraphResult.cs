/*
 * Wraps a raw JSON string and an error string received on WebGL so they can be handled as a
 * Facebook SDK graph result. The dictionary is parsed only when it is first read. Cancelled is
 * always false, and the list and texture are always null.
 */
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using Facebook.MiniJSON;

public class WebGLGraphResult : IGraphResult
{
	private string _error;
	private string _text;
	private Dictionary<string, object> _dict;

	public WebGLGraphResult(string text, string error)
	{
		_text = text;
		_error = error;
	}

	public IDictionary<string, object> ResultDictionary
	{
		get
		{
			// Parsing runs once and the result is cached. Empty or null text leaves the dictionary
			// null, and so does JSON whose top level is not an object; in both cases the next read
			// tries to parse again.
			if (_dict == null)
			{
				if (!string.IsNullOrEmpty(_text))
				{
					_dict = Json.Deserialize(_text) as Dictionary<string, object>;
				}
			}
			return _dict;
		}
	}

	public string Error
	{
		get { return _error; }
	}

	public string RawResult
	{
		get { return _text; }
	}

	public bool Cancelled
	{
		get { return false; }
	}

	public IList<object> ResultList
	{
		get { return null; }
	}

	public Texture2D Texture
	{
		get { return null; }
	}
}
