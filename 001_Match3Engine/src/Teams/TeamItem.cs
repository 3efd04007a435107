/*
 * A team as the game shows it in lists and invites: the fields of a search result, with its type
 * read as a TeamType.
 */
namespace Teams
{
    public class TeamItem
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public int MinLevel { get; set; }

        public int Badge { get; set; }

        public TeamType Type { get; set; }

        public int TeamCreaterId { get; set; }

        public string Language { get; set; }

        public int MembersCount { get; set; }

        public int Rating { get; set; }
    }
}
