/*
 * Only holds an array of insect GameObjects assigned in the Inspector.
 */
using UnityEngine;

public class InsectsManager : MonoBehaviour
{

    public GameObject[] insects;

}
