/*
 * Defines the attributes that tag analytics payload classes with an event name and their fields
 * with a parameter name. ignoreDevToDev stays false unless the two-argument constructor sets it.
 */
using System;


public class AnalyticsEventNameAttribute : Attribute {
  public readonly string name;
  public readonly bool ignoreDevToDev;

  public AnalyticsEventNameAttribute(string pName) {
    name = pName;
  }

  public AnalyticsEventNameAttribute(string pName, bool pIgnoreDevToDev) {
    name = pName;
    ignoreDevToDev = pIgnoreDevToDev;
  }
}

public class AnalyticsParameterNameAttribute : Attribute {
  public readonly string name;

  public AnalyticsParameterNameAttribute(string pName) {
    name = pName;
  }
}
