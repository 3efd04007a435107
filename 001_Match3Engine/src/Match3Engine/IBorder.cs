/*
 * A board element drawn as a bordered tile that joins its like on the sides (a digger, soil):
 * RefreshBorders redraws its edges from its neighbours on the field.
 */
namespace Match3Engine
{
    public interface IBorder
    {
        void RefreshBorders(Match3Field m3Field);
    }
}
