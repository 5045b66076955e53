namespace PrintSystem
{
    /// <summary>
    /// Return type of PrintTopTextField, which places a TopTextField2 and returns null.
    /// </summary>
    public class TopTextField
    {
    }
}
