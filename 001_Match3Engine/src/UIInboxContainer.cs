using System.Collections.Generic;

/// <summary>
/// The inbox popup's list: one element of the message template for each inbox message (lives given
/// or asked for, roulettes), made from the template as each is added; an element is removed once its
/// message is answered. A roulette's message is made from the roulette template.
/// </summary>
public class UIInboxContainer : UIContainer<UIInboxMessage, InboxMessage>
{
	public UIRouletteInboxMessage rouletteTemplate;

	/// <summary>
	/// The elements are made from the template as they are added, so there is nothing to set up
	/// before; the list starts empty.
	/// </summary>
	public void Init()
	{
		Clear();
	}

	protected override string GetKey(InboxMessage origin)
	{
		return origin.GetHashCode().ToString();
	}

	public void UpdateContainer(List<InboxMessage> list)
	{
		Clear();

		foreach (var message in list)
		{
			Add(message);
		}

		base.UpdateContainer();
	}

	protected override UIInboxMessage GetInstance(InboxMessage origin)
	{
		return origin is RouletteInboxMessage ? Instantiate(rouletteTemplate, elementsRoot, false) : base.GetInstance(origin);
	}

	public void ClearContainer()
	{
		Clear();
	}

	public UIInboxMessage GetUIElement(InboxMessage message)
	{
		return GetByOrigin(message);
	}

	public void Remove(UIInboxMessage element)
	{
		if (element == null)
		{
			return;
		}
		GetAllItems().Remove(GetKey(element.Origin));
		DestroyInstance(element);
	}
}
