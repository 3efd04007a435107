/*
 * The game's way to DevToDev: Custom sends one analytics DTO (see AnalyticsEventProcessor) as a
 * DevToDev custom event; an event whose name attribute says to leave DevToDev out is not sent.
 */
using UnityEngine;

public class DevToDevSystem : MonoSingleton<DevToDevSystem>
{
	private readonly IAnalyticsEventProcessor _processor = new AnalyticsEventProcessor();

	private readonly DtdEventSender _sender = new DtdEventSender();

	public IAnalyticsCustomEventsSender Sender
	{
		get { return _sender; }
	}

	protected override void Init()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void Custom<T>(T dto)
	{
		AnalyticsEventNameAttribute eventName = AnalyticsEventProcessor.GetEventName(dto.GetType());
		if (eventName != null && eventName.ignoreDevToDev)
		{
			return;
		}
		_processor.ProcessEvent(_sender, dto);
	}
}
