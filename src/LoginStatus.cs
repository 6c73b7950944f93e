/// <summary>
/// Holds an auth response together with a login status string.
/// </summary>
public class LoginStatus
{
    public AuthResponse authResponse;
    public string status;
}
