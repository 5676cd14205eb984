using strange.extensions.command.impl;

namespace RedGift
{
    /// <summary>
    /// Starts the module with its context: RedGiftManager's tick (sign-in, keep-alive, options).
    /// </summary>
    public class RedGiftCommand : EventCommand
    {
        [Inject]
        public RedGiftManager redGiftManager { get; set; }

        public override void Execute()
        {
            AsyncTaskUtils.StartRepeatingOneOne(redGiftManager.OnTick);
        }
    }
}
