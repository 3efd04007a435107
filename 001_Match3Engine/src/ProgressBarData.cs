/*
 * A progress bar's values: how far it is (currentValue) out of how much (maxValue).
 */
public struct ProgressBarData
{
	public int currentValue;

	public int maxValue;
}
