/*
 * Declares the chest game's animation states and sound codes. Event.Combine is pinned to 1, so no
 * Event member has the value 0.
 */
namespace ChestGame
{
    public enum ChestAnimation
    {
        OPEN_IDLE,
        CLOSE_MOTION,
        CLOSE_IDLE,
        CLOSE_EVENT1,
        CLOSE_EVENT2,
        RISE,
        RISE_END,
    }

    public enum SoundCode
    {
        FALL,
        COMBINE,
        REWARD,
        CLICK_CHEST,
    }

    public enum Event
    {
        Combine = 1,
    }
}
