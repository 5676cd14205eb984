using System;

namespace RedGift
{
    /// <summary>
    /// The UI that shows the red packets, set on RedGiftManager.redGiftListener.
    /// </summary>
    public interface RedGiftListenerLike
    {
        /// <summary>
        /// Whether the accept dialog may show for this quest state now.
        /// </summary>
        bool PreShowAccept(ScRedGiftQuestState state);

        /// <summary>
        /// A packet was accepted while the wallet holds a balance; afterAccept opens it.
        /// </summary>
        void OnAcceptQuest(Action afterAccept);
    }
}
