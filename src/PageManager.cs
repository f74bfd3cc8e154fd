/*
 * DestroyPage removes the whole GameObject this component is attached to.
 */
using UnityEngine;

public class PageManager : MonoBehaviour {

    public PageManager() {
    }

	public void DestroyPage() {
        Destroy(gameObject);
    }
}
