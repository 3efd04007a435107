/*
 * Empty base type that ExtraBundle, ExtraMoves and ReturnLizards derive from.
 */
namespace Match3Engine {
	public class Goods {}
}
