using UnityEngine;
using DG.Tweening;


/// <summary>
/// Bobs the object endlessly between DownParameter and UpParameter on local Y. Each move takes
/// DuringTime seconds.
/// </summary>
public class DoTweenLoopingAnimation : MonoBehaviour
{
    public float UpParameter;
    public float DownParameter;
    public float DuringTime;
    void Start()
    {
        // The two-argument Vector3 constructor sets z to 0, snapping the object to the low
        // point before the first rise.
        transform.localPosition = new Vector3(transform.localPosition.x, DownParameter);
        UPDG();
    }

    void UPDG()
    {
        // Each tween's completion starts the opposite tween, so the loop chains with no set loop
        // count.
        transform.DOLocalMoveY(UpParameter, DuringTime).OnComplete(() => { 
            DownDG();
        });
    }

    void DownDG()
    {
        transform.DOLocalMoveY(DownParameter, DuringTime).OnComplete(() =>{ 
            UPDG();
        });
    }
}
