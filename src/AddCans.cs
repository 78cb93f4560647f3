using UnityEngine;

/// <summary>
/// Holds Inspector-assigned can and block transforms. This class defines no behaviour.
/// </summary>
public class AddCans : MonoBehaviour {
    public Transform can;
    public Transform flameCan;
    public Transform extraCan;

    public Transform desk;
    public Transform block;
    public Transform upBlock;
    public Transform leftBlock;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
