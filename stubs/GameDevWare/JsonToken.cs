// Stand-in for GameDevWare.Serialization's JsonToken: the kind of token that a reader stands on.
namespace GameDevWare.Serialization
{
    public enum JsonToken
    {
        None,
        BeginArray,
        EndOfArray,
        BeginObject,
        EndOfObject,
        Member,
        Number,
        StringLiteral,
        Boolean,
        Null,
        Undefined,
        EndOfStream
    }
}
