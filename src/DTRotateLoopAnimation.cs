/*
 * Spins the object forever about its local z axis, one full turn every ten seconds at constant
 * speed.
 */
using UnityEngine;
using DG.Tweening;

public class DTRotateLoopAnimation : MonoBehaviour
{
    void Start()
    {
        transform.DOLocalRotate(new Vector3(0,0,-360), 10f,RotateMode.LocalAxisAdd).SetEase(Ease.Linear).SetLoops(-1);
    }
}
