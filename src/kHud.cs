/// <summary>
/// Constants for cHUD's animations: durations and delays in seconds for the top-left scale-in, its
/// starting scale, the DOTween id used to kill it, and alpha values.
/// </summary>
public class kHud
{
    public const float HUD_POSITION_ANIM_DURATION_DEFAULT = 0.8f;
    public const float HUD_POSITION_ANIM_DELAY_DEFAULT = 0f;
    public const float HUD_POSITION_ANIM_DURATION = 1.7f;
    public const float HUD_POSITION_ANIM_DELAY = 1.5f;

    public const float HUD_POSITION_ANIM_SCALE = 5;

    public const string HUD_POSITION_ANIM_NAME = "HUD_POSITION_ANIM";

    public const float HUD_ALPHA_ANIM_START_VAL = 0.5f;
    public const float HUD_ALPHA_ANIM_END_VAL = 1f;
}
