using UnityEngine;

/**
 * Отслеживаем кол-во банок и вызываем событие в Main
 */
public class CanCount : MonoBehaviour {
    //отслеживаем количество банок
    [System.NonSerialized]
    public int canCount;

    void OnTriggerEnter(Collider coll)
    {
        if (coll.tag == "Can")
        {
            // The count goes up when a can enters the zone and down when it leaves, and only a
            // leaving can notifies Main.
            canCount++;
        }
    }

    void OnTriggerExit(Collider coll)
    {
        if (coll.tag == "Can")
        {
            canCount--;
            Main.Instance.CanChange();
        }
    }

    // Use this for initialization
    void Start () {
        canCount = 0;
	}
}
