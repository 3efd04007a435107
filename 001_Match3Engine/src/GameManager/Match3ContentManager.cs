/*
 * The match-3 module's content (Match3Module.ContentManager): the board elements' mechanic sets loaded
 * for the match-3 type in play. An event that adds its own mechanics clears the loaded content and
 * updates it for the type, so the elements find the event's sets first from then on.
 */
using Match3Engine;

namespace GameManager
{
    public class Match3ContentManager
    {
        /// <summary>
        /// The match-3 type that the content was last updated for.
        /// </summary>
        public Match3Type ContentType { get; private set; }

        public void ClearContent()
        {
            Match3Module.ClearLoadedMechanicSets();
        }

        public void UpdateContent(Match3Type type)
        {
            if (type != ContentType)
            {
                Match3Module.ClearLoadedMechanicSets();
            }
            ContentType = type;
        }
    }
}
