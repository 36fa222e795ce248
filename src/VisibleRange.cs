/*
 * Turns a target object on or off as this object's renderer comes into or goes out of camera view,
 * and prefixes its own name with a seen or unseen marker. At Start it moves itself under a shared
 * Visible Root object made by the first instance. That way, deactivating the target, which is its
 * former parent by default, does not also deactivate this watcher.
 */
using UnityEngine;
/// <summary>
///     所包含的物体的是否显示
/// </summary>
public class VisibleRange : MonoBehaviour
{
    private string m_StartName;
    /// <summary>
    ///     目标
    /// </summary>
    public GameObject _Target;
    public static Transform VisibleRoot;

    // Use this for initialization
    void Start()
    {
        m_StartName = name;
        if (VisibleRoot == null)
        {
            var go = new GameObject("Visible Root");
            VisibleRoot = go.transform;
        }
        if (!_Target)
        {
            _Target = transform.parent.gameObject;
        }

        transform.parent = VisibleRoot;
        // Hides the target at once if the renderer starts out of view.
        if (!renderer.isVisible)
        {
            _Target.SetActive(false);
        }
        if (renderer.isVisible)
        {
            name = "( 0 0 )   " + m_StartName;
        }
        else
        {
            name = "( -  - )   " + m_StartName;
        }
    }

    void OnBecameVisible()
    {
        if (_Target)
        {
            _Target.SetActive(true);
        }

        if (renderer.isVisible)
        {
            name = "( 0 0 )   " + m_StartName;
        }
        else
        {
            name = "( -  - )   " + m_StartName;
        }
    }
    void OnBecameInvisible()
    {
        if (_Target)
        {
            _Target.SetActive(false);
        }

        if (renderer.isVisible)
        {
            name = "( 0 0 )   " + m_StartName;
        }
        else
        {
            name = "( -  - )   " + m_StartName;
        }
    }
    /// <summary>
    /// Draws the renderer's bounds in yellow while the object is selected in the editor.
    /// </summary>
    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireCube(renderer.bounds.center, renderer.bounds.size);
    }
}
