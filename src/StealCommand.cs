/*
 * Forwards two steal request events from the context dispatcher to StealMessageSender. The
 * steal-list request passes the whole received IEvent on, while the record request takes no
 * argument and sends null.
 */
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class StealCommand : EventCommand
{
    [Inject]
    public StealMessageSender messageSender { get; set; }

    public override void Execute()
    {
        dispatcher.AddListener(FarmEventType.StealGetStealListRequest, StealGetStealListRequest);
        dispatcher.AddListener(FarmEventType.StealGetRecordRequest, StealGetRecordRequest);

    }

    private void StealGetStealListRequest(IEvent data)
    {
        messageSender.StealGetStealListRequest(data);
    }

    private void StealGetRecordRequest()
    {
        messageSender.StealGetRecordRequest(null);
    }
}
