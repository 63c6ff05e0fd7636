using UnityEngine;

public class GpsManager : MonoBehaviour
{
    // arrow that shows the way
    public GameObject arrow;

    // object the arrow points at
    public GameObject target;

    // turns the arrow to the target
    void Update()
    {
        if (target != null)
        {
            Vector3 direction = target.transform.position - arrow.transform.position;
            arrow.transform.rotation = Quaternion.Euler(0f, Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg, 0f);
        }
    }

    // shows or hides the arrow
    public void setActiveArrow(bool isActive)
    {
        arrow.SetActive(isActive);
    }

    // sets the object to point at
    public void setGpsTarget(GameObject target)
    {
        this.target = target;
    }
}
