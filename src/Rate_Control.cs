using UnityEngine;

/// <summary>
/// Opens this app's store page, built from the app's own identifier.
/// </summary>
public class Rate_Control : MonoBehaviour
{
    Constants cons = new Constants();

    public void btnRate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }
}
