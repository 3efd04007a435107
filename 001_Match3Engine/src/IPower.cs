public interface IPower 
{
    int Power { get; set; }
    int MaxPower { get;  }
}
