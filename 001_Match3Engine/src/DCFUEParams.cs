/// <summary>
/// Extends the base parameters with skin, pet, plantation and daily-challenge names.
/// </summary>
public class DCFUEParams : FUEParams
{
  public string SkinName { get; set; }
  public string PetName { get; set; }
  public string PlantationName { get; set; }
  public string DailyChallengeName { get; set; }
}
