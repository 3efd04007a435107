/// <summary>
/// Declares feeding a current float into CalculateValues and reading a float back from GetResult.
/// </summary>
interface ICalculateValue
{
    void CalculateValues(float current);
    float GetResult();
}
