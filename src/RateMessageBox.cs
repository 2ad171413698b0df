/*
 * An empty MonoBehaviour that adds no fields, methods or behaviour.
 */
using UnityEngine;

public class RateMessageBox : MonoBehaviour
{
}
