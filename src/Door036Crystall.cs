/*
 * Empty marker component that lets cells refer to crystal objects by type.
 */
using UnityEngine;

public class Door036Crystall : MonoBehaviour {

}
