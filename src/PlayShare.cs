using UnityEngine;

public class PlayShare : MonoBehaviour
{
    public Material bodyMaterial;
}
