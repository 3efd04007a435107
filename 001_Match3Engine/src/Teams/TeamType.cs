/*
 * The kind of a team: an open team is joined at once, any other asks the leader to approve a join
 * request. On the wire 0 is Open and 1 is Request.
 */
namespace Teams
{
    public enum TeamType
    {
        Open = 0,
        Request = 1,
    }
}
