/*
 * Collects typed parameters for one analytics event into a struct. On Send, it hands the finished
 * event to a callback given at construction. Parameters build up across AddParam calls until Send,
 * and each Send starts a new, empty event.
 */
using System;
using System.Collections.Generic;


public struct AnalyticsDelayedEvent
{
  public string EventName { get; set; }
  public List<KeyValuePair<string, string>> DictStrings { get; set; }
  public List<KeyValuePair<string, int>> DictInts { get; set; }
  public List<KeyValuePair<string, double>> DictFloats { get; set; }
}

public class AnalyticsDelayedEventSender : IAnalyticsCustomEventsSender
{
  private readonly Action<AnalyticsDelayedEvent> _addMethod;
  /// <summary>
  /// The event being built. As a struct it starts with all three lists null, and each list is
  /// created only on the first AddParam of its type, so unused types stay null.
  /// </summary>
  private AnalyticsDelayedEvent _event;

  public AnalyticsDelayedEventSender(Action<AnalyticsDelayedEvent> addMethod)
  {
    _addMethod = addMethod;
  }

  public void AddParam(string key, int value)
  {
    if (_event.DictInts == null)
      _event.DictInts = new List<KeyValuePair<string, int>>();
    // Lists are used rather than dictionaries, so a repeated key is kept twice, in call order,
    // instead of being rejected or overwritten.
    _event.DictInts.Add(new KeyValuePair<string, int>(key, value));
  }

  public void AddParam(string key, double value)
  {
    if (_event.DictFloats == null)
      _event.DictFloats = new List<KeyValuePair<string, double>>();
    _event.DictFloats.Add(new KeyValuePair<string, double>(key, value));
  }

  public void AddParam(string key, string value)
  {
    if (_event.DictStrings == null)
      _event.DictStrings = new List<KeyValuePair<string, string>>();
    _event.DictStrings.Add(new KeyValuePair<string, string>(key, value));
  }

  public void Send(string eventName)
  {
    _event.EventName = eventName;
    _addMethod(_event);
    // The reset comes after the callback. The struct passed on keeps the old list references, and
    // the next event gets fresh lists, so later AddParam calls never reach an event already sent.
    _event = new AnalyticsDelayedEvent();
  }
}
