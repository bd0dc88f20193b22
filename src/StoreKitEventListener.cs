/*
 * Empty MonoBehaviour component with no fields or methods.
 */
using UnityEngine;

public class StoreKitEventListener : MonoBehaviour{
}
