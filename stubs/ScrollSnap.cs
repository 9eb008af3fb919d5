// Stand-in for the ScrollSnap UI script (namespace NMPO): only the paging that PanelLeague calls.
using UnityEngine;
using UnityEngine.UI;

namespace NMPO
{
    public class ScrollSnap : MonoBehaviour
    {
        public void PushLayoutElement(LayoutElement element) =>
            element.transform.SetParent(GetComponent<ScrollRect>().content, false);
    }
}
