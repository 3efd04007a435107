using System;


public class AnalyticsEventNameAttribute : Attribute {
  public readonly string name;

  public AnalyticsEventNameAttribute(string pName) {
    name = pName;
  }
}

public class AnalyticsParameterNameAttribute : Attribute {
  public readonly string name;

  public AnalyticsParameterNameAttribute(string pName) {
    name = pName;
  }
}
