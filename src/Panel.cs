using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

/// <summary>
/// Base of the panels PopupMediator opens. Its eventDispatcher carries the panel's own events to
/// its mediator, "ViewShow" among them each time the panel is shown.
/// </summary>
public class Panel : View
{
    private const string ViewShowEvent = "ViewShow";

    [Inject]
    public IEventDispatcher eventDispatcher { get; set; }

    public void Show()
    {
        gameObject.SetActive(true);
        OnShow();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs after the panel is made active; subclasses that show themselves another way call it
    /// too, so the mediator hears of every show.
    /// </summary>
    protected virtual void OnShow()
    {
        eventDispatcher.Dispatch(ViewShowEvent, this);
    }
}
