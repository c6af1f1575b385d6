/*
 * Lets the user spin the coverflow item whose index matches the coverflow's selected index about
 * its Z axis by dragging vertically with mouse or touch. When no drag is held, the item eases back
 * to its starting local rotation. Update checks the selection, then reads input through Touches on
 * Android and iOS or through PC on Windows and the macOS editor; other platforms read no input. It
 * then applies the return.
 */
using UnityEngine;

public class RotateAround : MonoBehaviour
{
    Vector3 statrtrot;
    float speed = 5;
    GameObject swipeObject;
    public int index;
    bool thisIndex;
    bool init;
    Quaternion rotation;
    private float time;
    public float move;
    public dfCoverflow thisCover;
    void Start()
    {
        // The rest pose is captured once here, and Update's return step aims for it.
        statrtrot = transform.localEulerAngles;
    }

    void Index()
    {
        if(thisCover.selectedIndex == index)
        {
            thisIndex = true;
        }
        else
        {
            thisIndex = false;
        }
    }

    void Update()
    {
        move = Mathf.Abs(Input.GetAxis("Mouse Y"));
        
         Index();  
         if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
         {
             Touches();
         }
         else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXEditor)
         {
             PC();
         }
         // init stays true from press to release, so the item holds its dragged angle while held
         // and drifts back afterwards.
         if (!init)
         {
             // Each frame covers 5 × deltaTime of the remaining turn, the short way round, for
             // example about 8% at 60 fps.
             transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(statrtrot), Time.deltaTime * 5);
         }
         
     }

    void PC()

    {
        if (Input.GetMouseButtonDown(0))
        {
            init = true;
            time = 0;
        }
        if (Input.GetMouseButtonUp(0))
        {
            init = false;
            time += Time.deltaTime;
        }
        // Drags below 0.35 on the Mouse Y axis per frame are ignored. Above that, the angle
        // changes by 5 × the axis value, so 0.6 gives 3 degrees.
        if (thisIndex && Input.GetMouseButton(0)  && init &&  Mathf.Abs(Input.GetAxis("Mouse Y")) >0.35f)
        {
            float rotateValue = speed * Input.GetAxis("Mouse Y");
            transform.Rotate(0, 0, rotateValue);
            rotation = transform.rotation;
        }
    }
    void Touches()
    {
        if (Input.touchCount > 0)
        {
            
            // Only the first touch is read, and its phase sets or clears init.
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                init = true;
                time = 0;
            }
            if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
            {
                init = false;
                time += Time.deltaTime;
            }
            if (thisIndex)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved && Mathf.Abs(Input.GetAxis("Mouse Y")) > 0.35f)
                {

                    float rotateValue = speed * Input.GetAxis("Mouse Y");
                    transform.Rotate(0, 0, rotateValue);
                    rotation = transform.rotation;

                }
            }

        }
    }
}
