/*
 * Filters the trigger contacts of one fist: a contact reaches OnHitTriggerEnterCallBack only while
 * the trigger is visible, only when the other collider carries a BoxerHitBoxComponet, and only
 * when that component's Character differs from the fist's own.
 */
using UnityEngine;

public class BoxerHitTrigger : MonoBehaviour,IHitTrigger
{


    public BoxerHitBoxs.OnHitTriggerEnterDelegate OnHitTriggerEnterCallBack;


    private BoxerHitBoxComponet _boxerHitBoxComponet;

    private bool _visble;


    public bool Visble
    {
        get { return _visble; }
    }

    public Transform Character
    {
        get
        {
            if (_boxerHitBoxComponet == null)
            {
                Debug.LogError("未获取到HitBoxComponet");
                return null;
            }
            return _boxerHitBoxComponet.Character;
        }
    }


    void Awake()
    {
        // Reads the component on this same GameObject; Character depends on it and logs an error
        // and returns null when it is missing.
        _boxerHitBoxComponet = transform.GetComponent<BoxerHitBoxComponet>();
    }


    /// <summary>
    /// Only sets the flag that OnTriggerEnter checks; the collider itself stays enabled and keeps
    /// receiving events.
    /// </summary>
    public void SetVisble(bool b)
    {
        _visble = b;
    }

    public void OnTriggerEnter(Collider other)
    {
        if (!_visble)
        {
            return;
        }


        BoxerHitBoxComponet hitBoxComponet = other.GetComponent<BoxerHitBoxComponet>();
        if (hitBoxComponet == null)
        {
            return;
        }
        // Drops contacts with hit boxes of the same character as this fist.
        if (hitBoxComponet.Character == Character)
        {
            return;
        }

        if (OnHitTriggerEnterCallBack != null)
        {

            OnHitTriggerEnterCallBack(other, hitBoxComponet);


        }
    }
}
