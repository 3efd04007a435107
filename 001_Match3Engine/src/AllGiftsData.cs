/// <summary>
/// JSON body for the all-gifts call; it defines no fields.
/// </summary>
public class AllGiftsData : JSONUtilityData
{
}
