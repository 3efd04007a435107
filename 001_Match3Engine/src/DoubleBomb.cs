/*
 * The ice-cream box (a bomb of id 27): a bomb that goes off twice; Charge is the blast it is at
 * (1 for the first), as the daily tasks count it.
 */
public class DoubleBomb : Bomb
{
	public int Charge;
}
