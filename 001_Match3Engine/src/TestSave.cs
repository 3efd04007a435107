/*
 * On key presses, serializes parts of the local save data in two ways and logs the results. One is
 * a string made by SerializationUtils. The other is MessagePack bytes, logged as their length and
 * in Base64. K serializes the whole save, L a new save that holds only its LB value, J the first
 * quest sub-block, and H that sub-block's first quest value.
 */
using System;
using System.IO;
using System.Text;
using GameDevWare.Serialization;
using GameDevWare.Serialization.Serializers;
using UnityEngine;

public class TestSave : MonoBehaviour
{
	SerializationContext _serializationContext;
	MemoryStream _cachedMemoryStream = new MemoryStream();
	StringBuilder _sb = new StringBuilder();
	
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.K))
		{
			Test1();
		}		
		if (Input.GetKeyDown(KeyCode.L))
		{
			Test2();
		}
		if (Input.GetKeyDown(KeyCode.J))
		{
			Test3();
		}
		if (Input.GetKeyDown(KeyCode.H))
		{
			Test4();
		}
	}

	public void Test1()
	{
		SavesData data = GlobalStorageController.Instance.LocalStorage.GetLocalSaves();
		TestSerialization(data);
	} 
	
	public void Test2()
	{
		SavesData data = GlobalStorageController.Instance.LocalStorage.GetLocalSaves();
		SavesData data2 = new SavesData();
		data2.LB = data.LB;
		TestSerialization(data2);
	} 
	
	public void Test3()
	{	
		SavesData data = GlobalStorageController.Instance.LocalStorage.GetLocalSaves();		
		// Assumes there is at least one sub-block; an empty collection throws here.
		QuestSubBlock qb = data.QB.SubBlocks[0];
		
		TestSerialization(qb);
	}

	public void Test4()
	{	
		SavesData data = GlobalStorageController.Instance.LocalStorage.GetLocalSaves();		
		int q = data.QB.SubBlocks[0].Quests[0];
		
		TestSerialization(q);
	} 

	public void TestSerialization<T>(T data)
	{
		string s = SerializationUtils.Serialize(data, _sb);
		Debug.Log(s);

		// The context is built on first use and then reused for every later call.
		if (_serializationContext == null)
		{
			CreateSerializationContext();
		}
		
		// Clearing the reused stream keeps bytes from an earlier, longer payload out of ToArray.
		_cachedMemoryStream.SetLength(0);
		MsgPack.Serialize(data, _cachedMemoryStream, _serializationContext);
		byte[] b = _cachedMemoryStream.ToArray();				
	
		Debug.Log(b.Length + " " + Convert.ToBase64String(b));
	}

	private void CreateSerializationContext()
	{						
		// Type information is left out of the output, and enums are written as numbers.
		this._serializationContext = new SerializationContext
		{
			Options = SerializationOptions.SuppressTypeInformation,
			EnumSerializerFactory = enumType => new EnumNumberSerializer(enumType)
		};
	}
}
