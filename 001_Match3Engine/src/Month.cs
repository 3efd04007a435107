/*
 * The months of the year, numbered as DateTime.Month numbers them.
 */
public enum Month
{
	January = 1,
	February,
	March,
	April,
	May,
	June,
	July,
	August,
	September,
	October,
	November,
	December
}
