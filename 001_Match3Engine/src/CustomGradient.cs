/*
 * A colour gradient laid over a UI graphic and its children (the daily challenge map's background is
 * made under it). Drawing is the engine's part: the stand-in draws nothing, so it holds no state.
 */
using UnityEngine;

public class CustomGradient : MonoBehaviour
{
}
