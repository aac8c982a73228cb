using UnityEngine;

public class AI : MonoBehaviour
{
}
