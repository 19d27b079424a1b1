/*
 * Tracks contact between a car trigger and any trigger not tagged CheckPoint, and exposes it
 * through GetCollisionCheck. While the trigger tagged BodyTrigger stays in such contact, the
 * sideways drift friction of the root CarControl is held at 800. Every exit starts a two-second
 * blend back to the value read in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//######################################

public class VehicleColCheck : MonoBehaviour
{

    //######################################

    #region Variables

    private bool collisionCheck;
    private CarControl carControl;
    private float driftFriction;
    private bool isCheckPointAlreadyPassed;

    #endregion

    //######################################

    #region Main Methods

    void Start()
    {
        // isCheckPointAlreadyPassed starts true so the first non-checkpoint trigger entry registers
        // a contact.
        collisionCheck = false;
        isCheckPointAlreadyPassed = true;
        carControl = transform.root.GetComponent<CarControl>();
        // Read once; every restore returns to this value.
        driftFriction = carControl.SidewaysWheelFriction.driftValue;
    }

    void OnTriggerEnter(Collider collision)
    {
        // Entry sets the flag only once; later entries are ignored until an exit resets it.
        if (collision.tag != "CheckPoint" && isCheckPointAlreadyPassed)
        {
            collisionCheck = true;
            isCheckPointAlreadyPassed = false;
        }
    }

    void OnTriggerExit(Collider collision)
    {
        if (collision.tag != "CheckPoint")
        {
            collisionCheck = false;
            isCheckPointAlreadyPassed = true;
            StartCoroutine(changeDriftValue(driftFriction, 2f));
        }
    }

    void OnTriggerStay(Collider collision)
    {
        // Only the body trigger raises drift friction, and it is re-applied every physics step
        // while touching; a restore left running from an earlier exit stops.
        if (collision.tag != "CheckPoint" && transform.tag == "BodyTrigger")
        {
            StopAllCoroutines();
            carControl.SidewaysWheelFriction.driftValue = 800f;
        }
    }

    IEnumerator changeDriftValue(float driftVal, float time)
    {
        float timeTemp = 0f;
        while (timeTemp < time)
        {
            // Lerps from the current value with a rising factor, so at 1 s of 2 it moves halfway
            // from wherever it is, closing faster than a straight line.
            carControl.SidewaysWheelFriction.driftValue = Mathf.Lerp(carControl.SidewaysWheelFriction.driftValue, driftVal, timeTemp / time);
            timeTemp += Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
        // Snaps to the exact target once time runs out.
        carControl.SidewaysWheelFriction.driftValue = driftVal;
    }

    #endregion

    #region Private Methods

    #endregion

    //######################################

    #region Getters & Setters

    public bool GetCollisionCheck()
    {
        return collisionCheck;
    }

    #endregion
}
