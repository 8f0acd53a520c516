/*
 * Drives the ten hero frames of the battle screen, five per side, from the battle data held by
 * cBattle. Open stores the rFrames references and sets the slot titles; every later method reads
 * rFrames, so Open must come first, and after Close they can no longer be used.
 * AddMaskHeroInFrames fills each slot's portrait, name label and frame texture, and stores the
 * mask that GrayScaleFrame later reuses when it greys the frame of the slot named by the current
 * step's AttackingSlot. FrameClicked opens a slot's hero in the hero book, and MoveFrames slides
 * one side's frames in or out with a DOTween tween.
 */
using UnityEngine;
using DG.Tweening;

namespace BazaarBattle.UnityClient
{
	public class cFramesView : Singleton<cFramesView> 
	{
		/// <summary>
		/// Identifies a clicked frame for FrameClicked; values start at 1 and run attacker then
		/// defender, so they do not match the 0 to 4 AttackingSlot numbers used by the grey-scale
		/// lookups.
		/// </summary>
		public enum FrameID
		{
			AttackerLGuard = 1,
			AttackerLHand,
			AttackerLeader,
			AttackerRHand,
			AttackerRGuard,
			DefenderLGuard,
			DefenderLHand,
			DefenderLeader,
			DefenderRHand,
			DefenderRGuard,
		}
		
		#region Properties
		/// <summary>
		/// Scene references for all frames, sprites, labels and parents; null before Open and after
		/// Close.
		/// </summary>
		public rFrames rFrames;
		/// <summary>
		/// Mask texture and shader stored by AddMaskHeroInFrames; CreateHero and ApplyMask read
		/// them, so the grey-scale path needs that call to have run first.
		/// </summary>
		UITexture mask;
		Shader shader;
		#endregion
		
		#region Methods
		public cFramesView(){}

		/// <summary>
		/// The references are kept before Localize runs, because Localize reads them.
		/// </summary>
		public void Open(rFrames rFrames)
		{
			this.rFrames = rFrames;
			Localize();
		}

		public void ResetFramesPositions ()
		{	
		}
		
		/// <summary>
		/// Drops the references only; textures, labels and positions already applied stay as they
		/// are.
		/// </summary>
		public void Close()
		{
			this.rFrames = null;
		}
		
		/// <summary>
		/// Attacker and defender labels of the same slot position receive the same locale key, so
		/// both sides show the same title for a slot.
		/// </summary>
		void Localize()
		{
			cLocale.Instance.SetLabelString("KEY_LGUARD", rFrames.attackerLGuardTitle);
			cLocale.Instance.SetLabelString("KEY_LHAND", rFrames.attackerLHandTitle);
			cLocale.Instance.SetLabelString("KEY_LEADER", rFrames.attackerLeaderTitle);
			cLocale.Instance.SetLabelString("KEY_RHAND", rFrames.attackerRHandTitle);
			cLocale.Instance.SetLabelString("KEY_RGUARD", rFrames.attackerRGuardTitle);
			cLocale.Instance.SetLabelString("KEY_LGUARD", rFrames.defenderLGuardTitle);
			cLocale.Instance.SetLabelString("KEY_LHAND", rFrames.defenderLHandTitle);
			cLocale.Instance.SetLabelString("KEY_LEADER", rFrames.defenderLeaderTitle);
			cLocale.Instance.SetLabelString("KEY_RHAND", rFrames.defenderRHandTitle);
			cLocale.Instance.SetLabelString("KEY_RGUARD", rFrames.defenderRGuardTitle);
		}
		
		/// <summary>
		/// Call after Open, once the battle data is loaded: each slot's hero goes into its masked
		/// sprite and the same texture into the matching rBattle texture, then names go into the
		/// labels, and finally the frame backgrounds are set.
		/// </summary>
		public void AddMaskHeroInFrames(UITexture mask, Shader shader)
		{
			// Stored before the CreateHero calls below, which mask with these values.
			this.mask = mask;
			this.shader = shader;
			
			// An empty slot makes CreateHero return null, which clears this rBattle texture.
			cBattleView.Instance.rBattle.attackerLeader.mainTexture = CreateHero(cBattle.Instance.battleData.AttackerPlayer.LeaderSlot.BattleHero, rFrames.attackerLeaderSprite);
			
			cBattleView.Instance.rBattle.attackerLGuard.mainTexture = CreateHero(cBattle.Instance.battleData.AttackerPlayer.LGuardSlot.BattleHero, rFrames.attackerLGuardSprite);
			cBattleView.Instance.rBattle.attackerLHand.mainTexture = CreateHero(cBattle.Instance.battleData.AttackerPlayer.LHandSlot.BattleHero, rFrames.attackerLHandSprite);
			
			cBattleView.Instance.rBattle.attackerRGuard.mainTexture = CreateHero(cBattle.Instance.battleData.AttackerPlayer.RGuardSlot.BattleHero, rFrames.attackerRGuardSprite);
			cBattleView.Instance.rBattle.attackerRHand.mainTexture = CreateHero(cBattle.Instance.battleData.AttackerPlayer.RHandSlot.BattleHero, rFrames.attackerRHandSprite);
			
			cBattleView.Instance.rBattle.defenderLeader.mainTexture = CreateHero(cBattle.Instance.battleData.DefenderPlayer.LeaderSlot.BattleHero, rFrames.defenderLeaderSprite);
			
			cBattleView.Instance.rBattle.defenderLGuard.mainTexture = CreateHero(cBattle.Instance.battleData.DefenderPlayer.LGuardSlot.BattleHero, rFrames.defenderLGuardSprite);
			cBattleView.Instance.rBattle.defenderLHand.mainTexture = CreateHero(cBattle.Instance.battleData.DefenderPlayer.LHandSlot.BattleHero, rFrames.defenderLHandSprite);
			
			cBattleView.Instance.rBattle.defenderRGuard.mainTexture = CreateHero(cBattle.Instance.battleData.DefenderPlayer.RGuardSlot.BattleHero, rFrames.defenderRGuardSprite);
			cBattleView.Instance.rBattle.defenderRHand.mainTexture = CreateHero(cBattle.Instance.battleData.DefenderPlayer.RHandSlot.BattleHero, rFrames.defenderRHandSprite);
			
			AssignHeroNameToHeroLabel(rFrames.attackerLHandName, cBattle.Instance.battleData.AttackerPlayer.LHandSlot.BattleHero);
			AssignHeroNameToHeroLabel(rFrames.attackerLGuardName, cBattle.Instance.battleData.AttackerPlayer.LGuardSlot.BattleHero);
			AssignHeroNameToHeroLabel(rFrames.attackerLeaderName, cBattle.Instance.battleData.AttackerPlayer.LeaderSlot.BattleHero);
			AssignHeroNameToHeroLabel(rFrames.attackerRGuardName, cBattle.Instance.battleData.AttackerPlayer.RGuardSlot.BattleHero);
			AssignHeroNameToHeroLabel(rFrames.attackerRHandName, cBattle.Instance.battleData.AttackerPlayer.RHandSlot.BattleHero);
			
			AssignHeroNameToHeroLabel(rFrames.defenderLHandName, cBattle.Instance.battleData.DefenderPlayer.LHandSlot.BattleHero);
			AssignHeroNameToHeroLabel(rFrames.defenderLGuardName, cBattle.Instance.battleData.DefenderPlayer.LGuardSlot.BattleHero);
			AssignHeroNameToHeroLabel(rFrames.defenderLeaderName, cBattle.Instance.battleData.DefenderPlayer.LeaderSlot.BattleHero);
			AssignHeroNameToHeroLabel(rFrames.defenderRGuardName, cBattle.Instance.battleData.DefenderPlayer.RGuardSlot.BattleHero);
			AssignHeroNameToHeroLabel(rFrames.defenderRHandName, cBattle.Instance.battleData.DefenderPlayer.RHandSlot.BattleHero);
			
			SetFrameTextures();
		}
		
		/// <summary>
		/// Covers the guard and hand slots of each side; leader frames keep whatever texture they
		/// already have.
		/// </summary>
		private void SetFrameTextures()
		{
			SetFrameTextures(rFrames.attackerLGuard,   cData.Instance.GameData.LeftGuardUnlockLevel,   cBattle.Instance.battleData.AttackerPlayer.LGuardSlot.BattleHero);
			SetFrameTextures(rFrames.attackerLHand,    cData.Instance.GameData.LeftHandUnlockLevel,    cBattle.Instance.battleData.AttackerPlayer.LHandSlot.BattleHero);
			SetFrameTextures(rFrames.attackerRHand,    cData.Instance.GameData.RightHandUnlockLevel,   cBattle.Instance.battleData.AttackerPlayer.RHandSlot.BattleHero);
			SetFrameTextures(rFrames.attackerRGuard,   cData.Instance.GameData.RightGuardUnlockLevel,  cBattle.Instance.battleData.AttackerPlayer.RGuardSlot.BattleHero);

			SetFrameTextures(rFrames.defenderLGuard,   cData.Instance.GameData.LeftGuardUnlockLevel,   cBattle.Instance.battleData.DefenderPlayer.LGuardSlot.BattleHero);
			SetFrameTextures(rFrames.defenderLHand,    cData.Instance.GameData.LeftHandUnlockLevel,    cBattle.Instance.battleData.DefenderPlayer.LHandSlot.BattleHero);
			SetFrameTextures(rFrames.defenderRHand,    cData.Instance.GameData.RightHandUnlockLevel,   cBattle.Instance.battleData.DefenderPlayer.RHandSlot.BattleHero);
			SetFrameTextures(rFrames.defenderRGuard,   cData.Instance.GameData.RightGuardUnlockLevel,  cBattle.Instance.battleData.DefenderPlayer.RGuardSlot.BattleHero);
		}
		
		/// <summary>
		/// Picks a background by comparing the slot's unlock level with the local player's level
		/// from cData, for attacker and defender frames alike.
		/// </summary>
		private void SetFrameTextures(UITexture frame,int unlockLevel,mHero hero)
		{
			string textureName = string.Empty;
			// Example: unlock level 5 with player level 3 gives "locked"; at player level 5 or
			// above the slot gets "empty", since the test is strictly greater.
			if (unlockLevel > cData.Instance.PlayerData.Level)
			{
				textureName = "locked";
			}
			else{
				textureName = "empty";
			}
			// Loads from a Resources folder by name; if no such asset exists the result is null
			// and the frame shows no texture.
			Texture tex =  Resources.Load(textureName) as Texture;
			frame.mainTexture = tex;
		}
		
		/// <summary>
		/// Greys one side's frame and hero for the slot in the current step; AttackingSlot must be
		/// 0 to 4, since any other value gives a null frame here and a null sprite for ApplyMask.
		/// </summary>
		public void GrayScaleFrame(bool isAttacker)
		{
			UITexture frame = getFrameBySlotType(isAttacker);
			frame.shader = cBattleView.Instance.rBattle.greyScaleShader;
			
			// The portrait is re-masked with the grey-scale shader rather than swapped, so it
			// keeps the hero's offset mask; the slot must hold a hero, because ApplyMask reads its
			// offsets.
			UITexture heroMask = GrayScaleMaskedHero(isAttacker);		
			mHero hero = cBattleView.Instance.getHeroDataBySlotType(cBattleView.Instance.CurrentStep.AttackingSlot, isAttacker);
			ApplyMask(hero, heroMask);
		}
		
		/// <summary>
		/// Maps AttackingSlot to a portrait sprite: 0 left guard, 1 left hand, 2 leader, 3 right
		/// hand, 4 right guard; any other value returns null.
		/// </summary>
		private UITexture GrayScaleMaskedHero(bool isAttacker)
		{
			UITexture hero = null;
			switch(cBattleView.Instance.CurrentStep.AttackingSlot)
			{
			case 2:
				hero = isAttacker ? rFrames.attackerLeaderSprite : rFrames.defenderLeaderSprite;
				break;
			case 1:
            	hero = isAttacker ? rFrames.attackerLHandSprite : rFrames.defenderLHandSprite;
				break;
			case 0:
            	hero = isAttacker ? rFrames.attackerLGuardSprite : rFrames.defenderLGuardSprite;
				break;
			case 4:
            	hero = isAttacker ? rFrames.attackerRGuardSprite : rFrames.defenderRGuardSprite;
				break;
			case 3:
            	hero = isAttacker ? rFrames.attackerRHandSprite : rFrames.defenderRHandSprite;
				break;
			default:
				break;
			}
			return hero;
		}
		
		/// <summary>
		/// Same slot mapping as GrayScaleMaskedHero but returns the frame texture; the two switches
		/// must stay in step for frame and portrait to match.
		/// </summary>
		private UITexture getFrameBySlotType(bool isAttacker)
		{
			UITexture frame = null;
			switch(cBattleView.Instance.CurrentStep.AttackingSlot)
			{
			case 2:
				frame = isAttacker ? rFrames.attackerLeader : rFrames.defenderLeader;
				break;
			case 1:
				frame = isAttacker ? rFrames.attackerLHand : rFrames.defenderLHand;
				break;
			case 0:
				frame = isAttacker ? rFrames.attackerLGuard : rFrames.defenderLGuard;
				break;
			case 4:
				frame = isAttacker ? rFrames.attackerRGuard : rFrames.defenderRGuard;
				break;
			case 3:
				frame = isAttacker ? rFrames.attackerRHand : rFrames.defenderRHand;
				break;
			default:
				break;
			}		
			return frame;
		}
		
		/// <summary>
		/// Empty slots show "-" instead of a name.
		/// </summary>
		private void AssignHeroNameToHeroLabel(UILabel label, mHero hero)
		{
			if(hero != null)
			{
				label.text = hero.GetHeroName();
			}
			else
			{
				label.text = "-";
			}
		}
		
		/// <summary>
		/// Shows the hero's evolution image in the sprite, masks it with the stored mask and shader
		/// at the hero's image offset, then moves the sprite to match; returns the image so the
		/// caller can place it on the rBattle texture too, or null for an empty slot, leaving the
		/// sprite untouched.
		/// </summary>
		private Texture CreateHero(mHero hero, UITexture heroSprite)
		{
			if(hero == null)
				return null;
			
			Texture heroImage = hero.GetImageNameAccToEvolution();
			heroSprite.mainTexture = heroImage;
			
			float x = hero.GetImageOffsetsAccToEvolution().x;
			float y = hero.GetImageOffsetsAccToEvolution().y;
			
			GenericHelper.MaskTexture(heroSprite, mask, new Vector2(x, y), shader);
			
			// Shifts the sprite against the offset by 0.34 of it: an offset of (10, -20) moves it
			// by (-3.4, +6.8); the shift adds to the current position, so repeating it for the
			// same sprite keeps moving it.
			heroSprite.transform.localPosition = new Vector3(heroSprite.transform.localPosition.x + x * -.34f, heroSprite.transform.localPosition.y + y * -.34f, heroSprite.transform.position.z);
			
			return heroImage;
		}
		
		/// <summary>
		/// Re-masks a portrait at the hero's offset using the battle's grey-scale mask shader
		/// instead of the shader stored earlier; hero must not be null.
		/// </summary>
		private void ApplyMask(mHero hero, UITexture heroSprite)
		{
			float x = hero.GetImageOffsetsAccToEvolution().x;
			float y = hero.GetImageOffsetsAccToEvolution().y;
			GenericHelper.MaskTexture(heroSprite, mask, new Vector2(x, y), cBattleView.Instance.rBattle.grayScaleMask);
		}
		
		//frameMethods
		public void FrameClicked(FrameID frameID)
		{
			// The tutorial arrow is turned off on any click, even one ignored by the check below.
			if(cTutorial.Instance.IsTutorialMode())
			{
				cTutorial.Instance.DisableAttackArrow();
			}
			
			// Clicks do nothing while an attack plays or after the battle ends.
			if(cBattleView.Instance.attackInProgress || cBattleView.Instance.battleCompleted)
				return;
			
			mHero hero = null;
			switch(frameID)
			{
			case FrameID.AttackerLGuard:
				hero = cBattle.Instance.battleData.AttackerPlayer.LGuardSlot.BattleHero;
				break;
			case FrameID.AttackerLHand:
				hero = cBattle.Instance.battleData.AttackerPlayer.LHandSlot.BattleHero;
				break;
			case FrameID.AttackerLeader:
				hero = cBattle.Instance.battleData.AttackerPlayer.LeaderSlot.BattleHero;
				break;
			case FrameID.AttackerRHand:
				hero = cBattle.Instance.battleData.AttackerPlayer.RHandSlot.BattleHero;
				break;
			case FrameID.AttackerRGuard:
				hero = cBattle.Instance.battleData.AttackerPlayer.RGuardSlot.BattleHero;
				break;
				
			case FrameID.DefenderLGuard:
				hero = cBattle.Instance.battleData.DefenderPlayer.LGuardSlot.BattleHero;
				break;
			case FrameID.DefenderLHand:
				hero = cBattle.Instance.battleData.DefenderPlayer.LHandSlot.BattleHero;
				break;
			case FrameID.DefenderLeader:	
				hero = cBattle.Instance.battleData.DefenderPlayer.LeaderSlot.BattleHero;
				break;
			case FrameID.DefenderRHand:
				hero = cBattle.Instance.battleData.DefenderPlayer.RHandSlot.BattleHero;
				break;
			case FrameID.DefenderRGuard:
				hero = cBattle.Instance.battleData.DefenderPlayer.RGuardSlot.BattleHero;
				break;
				
			default:
				break;
			}
			
			// An empty slot yields null, and nothing opens.
			if(hero != null)
				cHeroBookPanel.Instance.Open(hero);
		}
		
		
		/// <summary>
		/// Slides one side's frame parent 300 units on local X over one second, relative to where
		/// it is now.
		/// </summary>
		public void MoveFrames(bool isAttacker, bool hide)
		{
			GameObject FramesParent = isAttacker ? rFrames.attackerFramesParent : rFrames.defenderFramesParent;
			
			// Hiding moves the attacker row toward negative X and the defender row toward positive
			// X; showing reverses each. Example: defender with hide true gives -1, then 1 after
			// the flip, so +300.
			int direction = hide ? -1 : 1;
			direction = isAttacker ? direction * 1 : direction * -1;
			
			// Because the move is relative, two hides in a row shift the row 600 units; hide and
			// show calls must alternate to bring it back.
			Tweener tweener = FramesParent.transform.DOLocalMoveX(300 * direction, 1f, false)
			.SetRelative();
			Sequence sequence = DOTween.Sequence();
			sequence.Append(tweener);
			sequence.Play();
		}
		#endregion
	}
}
