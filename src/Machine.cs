/*
 * Drives one machine: it counts Can-tagged colliders inside its trigger, reports ball hits to its
 * MachineManeger, spawns can prefabs at its position and plays its destruction. MachineManeger
 * assigns machineManager in its Init, so a ball hit before that reaches a null field. IsBlocked
 * reports whether any can is still inside the trigger, and the manager uses it to skip this
 * machine when spawning.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.SceneManagement;

public class Machine : MonoBehaviour
{
    [NonSerialized]
    public MachineManeger machineManager;

    public GameObject flame;
    public GameObject machine;
    /// <summary>
    /// Balanced by enter and exit events; nonzero means blocked.
    /// </summary>
    private int canCount;
    public GameObject redButton;

    private bool firstAdd = true;

    void OnTriggerEnter(Collider coll)
    {
        if (coll.tag == "Can")
        {
            canCount++;
        }


    }
    void OnTriggerExit(Collider coll)
    {
        if (coll.tag == "Can")
        {
            canCount--;
        }
    }

    void OnCollisionEnter(Collision coll)
    {
        if (coll.collider.tag == "Ball")
            machineManager.MachineCollision(this);
    }

    public void AddCans(Transform cansPrefab)
    {
        // Only the first spawn turns on the machine's Animator, which DisableAnimator switches off
        // a second later.
        if (firstAdd)
        {
            machine.GetComponent<Animator>().enabled = true;
            firstAdd = false;
            StartCoroutine(DisableAnimator(machine.transform));
        }
        Transform newCansRef = Instantiate(cansPrefab);
        // Parenting to this transform first places the cans exactly at the machine; reparenting
        // two levels up keeps that world pose while detaching them from the machine.
        newCansRef.parent = this.transform;
        newCansRef.localPosition = new Vector3(0, 0, 0);
        newCansRef.localRotation = Quaternion.identity;
        newCansRef.parent = this.transform.parent.parent;

        StartCoroutine(DisableAnimator(newCansRef));
    }

    IEnumerator DisableAnimator(Transform tr)
    {
        yield return new WaitForSeconds(1f);

        tr.GetComponent<Animator>().enabled = false;

    }

    public bool IsBlocked()
    {
        if (canCount == 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    private void CreateExplosion()
    {
        foreach (Rigidbody rigidbody in machine.GetComponentsInChildren<Rigidbody>())
        {
            rigidbody.isKinematic = false;
        }
        flame.SetActive(true);
    }

    public void SelfDestroy()
    {
        machineManager.DestroyMachine(this);
        // Plays this object's animation now; the rigidbodies are released and the flame shown one
        // second later.
        GetComponent<Animator>().enabled = true;
        Invoke("CreateExplosion", 1f);
    }
}
