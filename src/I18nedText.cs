/*
 * A component that sets the Text on its own GameObject, or on the nearest ancestor with one, to a
 * localized message found by MessageCode and optional MessageArgs. If injection left the services
 * null, Start takes them from StrangeIocUtils. SetMessage and SetParams change the inputs and
 * refresh at once.
 */
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.UI;
using Zalrevik;

public class I18nedText: MonoBehaviour{
	
	public string MessageCode;
	public object[] MessageArgs;
	private bool _hasMessageArgs = false;

	[Inject]
	private MessageSourceAccessor messageSourceAccessor{ get; set; }
	
	[Inject(ContextKeys.CONTEXT_DISPATCHER)]
	private IEventDispatcher eventDispatcher{ get; set; }
	
	// Use this for initialization
	void Start ()
	{
		// Injection may not have run on this component, so Start fetches the accessor directly
		// when it is still null.
		if (messageSourceAccessor == null)
		{
			messageSourceAccessor = StrangeIocUtils.GetInstance<MessageSourceAccessor>();
		}
		
		if (eventDispatcher == null)
		{
			eventDispatcher = StrangeIocUtils.GetContextDispatcher();
		}
		
		UpdateText();
	}
	
	
	public void SetParams(params object[] args)
	{
		MessageArgs = args;
		// If this runs before Start and the accessor is still null, GetMessage returns null and
		// the label stays as it is.
		OnLocaleChanged();
	}
	
	public void SetMessage(string messageCode, params object[] args)
	{
		MessageCode = messageCode;
		MessageArgs = args;
		OnLocaleChanged();
	}
	
	private void OnLocaleChanged()
	{
		UpdateText();
	}
	
	private void UpdateText()
	{
		var txt = GetMessage();
		if (txt != null)
		{
			// GetComponentInParent checks this GameObject first, then its ancestors.
			var labelText = GetComponentInParent<Text>();
			if (labelText != null)
			{
				labelText.text = txt;
			}
		
		}
	}
	
	private string GetMessage()
	{
		// A null result means no code or no accessor, and UpdateText then leaves the label alone.
		if (StringUtils.HasText(MessageCode) && messageSourceAccessor != null)
		{
			if (MessageArgs != null)
			{
				return messageSourceAccessor.GetMessage(MessageCode, MessageArgs);
			}
			else if(_hasMessageArgs)
			{
				return messageSourceAccessor.GetMessage(MessageCode, " ");
			}
			else
			{
				return messageSourceAccessor.GetMessage(MessageCode);
			}
		}
		return null;
	}
}
