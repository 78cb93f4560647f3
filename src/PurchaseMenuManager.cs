using UnityEngine;

/// <summary>
/// The purchase panel of a locked pack; hidden when the pack is already owned.
/// </summary>
public class PurchaseMenuManager : MonoBehaviour
{
    private static PurchaseMenuManager instance = null;
    public static PurchaseMenuManager Instance
    {
        get
        {
            return instance;
        }
    }

    public int packID;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        if (IAPManagerFibrum.Instance.getPurchaseStatus(packID))
        {
            gameObject.SetActive(false);
        }
    }

    public void Bought()
    {
        gameObject.SetActive(false);
    }
}
