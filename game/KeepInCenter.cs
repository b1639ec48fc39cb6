using UnityEngine;

/// <summary>
/// Runs in LateUpdate, after every Update, so sideways drift is undone.
/// </summary>
public class KeepInCenter : MonoBehaviour
{
   public void Start()
   {
   }
   // Update is called once per frame
   public void LateUpdate ()
   {
       Vector3 localPosition = gameObject.transform.localPosition;
       localPosition.x = 0.0f;
       gameObject.transform.localPosition = localPosition;
   }
}
