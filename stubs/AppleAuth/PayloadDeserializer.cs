// Stand-in for the Sign in with Apple plugin's PayloadDeserializer (AppleAuth.IOS.NativeMessages): the
// reader of the native side's messages, which the manager takes when it is made. The stand-in has no
// native side, so it reads nothing.
namespace AppleAuth.IOS.NativeMessages
{
    public class PayloadDeserializer
    {
    }
}
