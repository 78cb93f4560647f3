/*
 * Recenters the VR view with a three-second countdown. Calibrate disables VRCamera on the rig,
 * turns the camera holder to yaw 180 while keeping its pitch, records its local rotation, and
 * starts StopCalibration. StopCalibration shows sprite3, sprite2 and sprite1 for a second each,
 * re-enables VRCamera, and then rotates the root camera by the yaw the holder has changed since.
 */
using UnityEngine;
using System.Collections;

public class Calibration : MonoBehaviour {
    public Sprite sprite1;
    public Sprite sprite2;
    public Sprite sprite3;

    public Transform bg;
    public SpriteRenderer timerSP;

    Transform vrCamera;
    Quaternion lastLocalVRCamQuant;

    public void Calibrate() {

        vrCamera = Camera.main.transform.parent;
        if (vrCamera.parent.GetComponent<VRCamera>() != null) {
            vrCamera.parent.GetComponent<VRCamera>().enabled = false;
            Quaternion quant =new Quaternion();
             quant.eulerAngles = new Vector3(vrCamera.rotation.eulerAngles.x, 180, 0);
             vrCamera.rotation =quant;
        }
        lastLocalVRCamQuant = vrCamera.transform.localRotation;
       
        StartCoroutine(StopCalibration());

    }

    IEnumerator StopCalibration()
    {
        timerSP.enabled = true;
        timerSP.sprite = sprite3;
        yield return new WaitForSeconds(1);

        timerSP.sprite = sprite2;
        yield return new WaitForSeconds(1);

        timerSP.sprite = sprite1;
        yield return new WaitForSeconds(1);
        timerSP.enabled = false;

        if (vrCamera.parent.GetComponent<VRCamera>() != null)
        {
            vrCamera.parent.GetComponent<VRCamera>().enabled = true;
        }
        // The yield gives the re-enabled VRCamera a frame to run before the rotation difference is
        // read.
        yield return null;
        Transform rootCamera = CameraContainer.Instance.FibrumCamera.transform.GetChild(0);
        var quant=new Quaternion();
        // Only the y part of the difference is used; for example, a recorded yaw of 180 and a
        // current yaw of 150 add 30 to the root camera's yaw, while its pitch and roll are kept.
        quant.eulerAngles = lastLocalVRCamQuant.eulerAngles - vrCamera.transform.localRotation.eulerAngles;
        quant.eulerAngles = new Vector3(rootCamera.rotation.eulerAngles.x, rootCamera.rotation.eulerAngles.y + quant.eulerAngles.y, rootCamera.rotation.eulerAngles.z);
        rootCamera.rotation = quant;
        GetComponent<SpriteRenderer>().enabled = true;
    }
}
