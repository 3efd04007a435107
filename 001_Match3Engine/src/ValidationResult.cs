/// <summary>
/// Validation outcomes including a test success, where Success is zero and the default.
/// </summary>
public enum ValidationResult
{
    Success,
    Failed,
    Error,
    SuccessTest
}
