/*
 * Slides this object's local position on Start with DOTween, after an optional delay.
 */
using UnityEngine;
using DG.Tweening;

public class MoveThis : MonoBehaviour{

  public bool OnAttacker;
  public float animTime = 1f;
  public float delayInStart;
  public float scaleMul = 1f;

  void Start(){
    float move = OnAttacker ? -1 : 1;
    // The move lasts animTime minus delayInStart, so the motion ends animTime seconds after Start:
    // animTime 1 with delay 0.3 waits 0.3 s, then moves for 0.7 s.
    DOTween.Sequence().AppendInterval(delayInStart).Append(this.gameObject.transform.DOLocalMove(new Vector3(750f * scaleMul * move, 236f * scaleMul, 0), animTime - delayInStart)).Play();
  }
}
