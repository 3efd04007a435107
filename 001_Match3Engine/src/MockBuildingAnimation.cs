/// <summary>
/// Building animation whose Play and Kill do nothing.
/// </summary>
public class MockBuildingAnimation : IBuildingAnimation
{
    public void Play() { }
    public void Kill() { }
} 
