/*
 * A base mediator for localized labels. Subclasses bind Text components to message codes. Each
 * bound label is set from the injected MessageSourceAccessor at once, and again whenever
 * OnLocaleChanged0 runs. That method refreshes every binding and then calls the overridable
 * OnLocaleChanged with the event's string data.
 */
using System.Collections.Generic;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;
using Zalrevik;

public class I18nSupportedMediator : EventMediator
{
	/// <summary>
	/// Pairs one Text with the message code it displays.
	/// </summary>
	private class I18nTextItem
	{
		public readonly Text textObj;
		public readonly string code;
		
		public I18nTextItem(Text textObj, string code)
		{
			this.textObj = textObj;
			this.code = code;
		}
	}
	
	private IList<I18nTextItem> _i18NTextItems = new List<I18nTextItem>();
	
	private bool _localeChangedSupport = false;

	[Inject]
	public MessageSourceAccessor messageSourceAccessor{ get; set; }
	
	/// <summary>
	/// If nothing was injected this logs a warning and returns null, so bound labels get null text.
	/// </summary>
	protected string getString(string code, params object[] args)
	{
		if (messageSourceAccessor == null)
		{
			Debug.LogWarning("[I18nSupportedMediator] MessageSourceAccessor Null");
			return null;
		}
		return messageSourceAccessor.GetMessage(code, args);
	}

	protected bool LocaleChangedSupport {
		get{
			return _localeChangedSupport;
		}
		set{
			if (value == _localeChangedSupport) return;
			_localeChangedSupport = value;
		}
	}
	
	private void OnLocaleChanged0(IEvent e)
	{
		UpdateLabelTexts();
		// Labels are refreshed before the hook, so overrides already see the new texts. e.data
		// must be a string or null, otherwise the cast throws.
		OnLocaleChanged((string)e.data);
	}
	
	/// <summary>
	/// 重载此方法以获得locale变更通知
	/// </summary>
	protected virtual void OnLocaleChanged(string locale)
	{
		
	}

	protected void BindLabelText(Text textObject, string code)
	{
		if(textObject == null) return;
		// Binding the same Text twice adds two entries, and both are refreshed each time.
		var item = new I18nTextItem(textObject, code);
		_i18NTextItems.Add(item);
		UpdateLabelTexts(item);
	}
	
	protected void BindLabelText(GameObject gameObj, string code)
	{
		if(gameObj == null) return;
		var text = gameObj.GetComponent<Text>();
		if (text != null)
		{
			BindLabelText(text, code);
		}
	}
	
	/// <summary>
	/// 自动查找并绑定text组件
	/// </summary>
	protected void BindLabelText(UnityEngine.Component component, string code)
	{
		// Search order: the component itself as a Text, then a Text on its GameObject, then the
		// first Text in its children. At most one Text is bound.
		if(component == null) return;
		Text txt;
		if ((txt = component as Text) != null)
		{
			BindLabelText(txt, code);
			return;
		}
		txt = component.GetComponent<Text>();
		if (txt != null)
		{
			BindLabelText(txt, code);
			return;
		}
		txt = component.GetComponentInChildren<Text>();
		if (txt != null)
		{
			BindLabelText(txt, code);
			return;
		}

	}
	
	private void UpdateLabelTexts()
	{
		foreach (var text in _i18NTextItems)
		{
			UpdateLabelTexts(text);
		}
	}
	private void UpdateLabelTexts(I18nTextItem text)
	{
		// This skips missing or destroyed Text objects and codes that StringUtils.HasText rejects.
		// Bindings are always refreshed without arguments.
		if (text != null && text.textObj != null && StringUtils.HasText(text.code))
		{
			text.textObj.text = getString(text.code);
		}
	}
}
