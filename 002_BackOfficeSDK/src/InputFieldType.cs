/*
 * Which kind of input field has the on-screen keyboard.
 */
namespace BackOfficeSDK
{
    internal enum InputFieldType
    {
        Email,
        Code
    }
}
