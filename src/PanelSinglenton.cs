/// <summary>
/// Instance passes to Singleton&lt;T&gt;, sharing its cached scene lookup of the one T.
/// </summary>
public class PanelSinglenton<T> : Panel where T : Panel
{
    public static T Instance
    {
        get
        {
            return Singleton<T>.Instance;
        }
    }
}
