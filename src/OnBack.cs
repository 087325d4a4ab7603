/// <summary>
/// Contract for a handler of the back action; Settings registers itself for it through
/// BackButton.SetUp.
/// </summary>
public interface OnBack
{
    void OnBack();
}
