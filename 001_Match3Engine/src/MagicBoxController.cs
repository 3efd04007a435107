/*
 * The magic box (the garden's plant shop) that the teams controller and the elite pass hold.
 * Written only as far as its callers use it so far.
 */
public class MagicBoxController
{
}
