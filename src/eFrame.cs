/*
 * Click handlers for the ten character frames, five for the attacker and five for the defender.
 * Each method takes no argument and only passes its own fixed cFramesView.FrameID to FrameClicked.
 * This way one button can be wired to one method, and all frames still meet in a single handler.
 */
using UnityEngine;
using BazaarBattle.UnityClient;

public class eFrame : MonoBehaviour
{
  /// <summary>
  /// Attacker and defender methods follow the same slot order: LGuard, LHand, Leader, RHand,
  /// RGuard.
  /// </summary>
  public void AttackerLGuard()
  {
    Singleton<cFramesView>.Instance.FrameClicked(cFramesView.FrameID.AttackerLGuard);
  }

  public void AttackerLHand()
  {
    Singleton<cFramesView>.Instance.FrameClicked(cFramesView.FrameID.AttackerLHand);
  }

  public void AttackerLeader()
  {
    Singleton<cFramesView>.Instance.FrameClicked(cFramesView.FrameID.AttackerLeader);
  }

  public void AttackerRHand()
  {
    Singleton<cFramesView>.Instance.FrameClicked(cFramesView.FrameID.AttackerRHand);
  }

  public void AttackerRGuard()
  {
    Singleton<cFramesView>.Instance.FrameClicked(cFramesView.FrameID.AttackerRGuard);
  }

  public void DefenderLGuard()
  {
    Singleton<cFramesView>.Instance.FrameClicked(cFramesView.FrameID.DefenderLGuard);
  }

  public void DefenderLHand()
  {
    Singleton<cFramesView>.Instance.FrameClicked(cFramesView.FrameID.DefenderLHand);
  }

  public void DefenderLeader()
  {
    Singleton<cFramesView>.Instance.FrameClicked(cFramesView.FrameID.DefenderLeader);
  }

  public void DefenderRHand()
  {
    Singleton<cFramesView>.Instance.FrameClicked(cFramesView.FrameID.DefenderRHand);
  }

  public void DefenderRGuard()
  {
    Singleton<cFramesView>.Instance.FrameClicked(cFramesView.FrameID.DefenderRGuard);
  }
}
