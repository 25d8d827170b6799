/*
 * On-screen log shown in a UILabel on the same object. AddMessage can be called from anywhere,
 * goes to the last DebugConsole to run Awake, and is ignored before any has. Each message is
 * prefixed with the current frame count and queued, and the label text is rebuilt at most once per
 * frame.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class DebugConsole : MonoBehaviour
{
	private const int CAPACITY = 30;
	
	private static DebugConsole _instance;

	private UILabel _label;
	private Queue<string> _messages;
	private bool _messagesChanged;
	private StringBuilder _messagesBuilder;

	#region Public static methods

	public static void AddMessage(string message)
	{
		if (_instance != null)
			_instance.AddInstanceMessage(message);
	}

	#endregion

	#region Private methods

	private void Awake()
	{
		_instance = this;
		_messages = new Queue<string>();
		_messagesBuilder = new StringBuilder(2048);
		_messagesChanged = true;

		_label = GetComponent<UILabel>();
	}

	private void Update()
	{
		if (_messagesChanged)
		{
			// Trimming happens here rather than on enqueue, so the queue can briefly hold more
			// than 30 entries, but only the newest 30 are shown.
			while (_messages.Count > CAPACITY)
				_messages.Dequeue();

			// The builder is cleared and reused rather than reallocated each rebuild.
			_messagesBuilder.Remove(0, _messagesBuilder.Length);
			foreach (string m in _messages)
			{
				_messagesBuilder.Append(m);
				_messagesBuilder.AppendLine();
			}
			_label.text = _messagesBuilder.ToString();

			_messagesChanged = false;
		}
	}

	private void AddInstanceMessage(string message)
	{
		_messages.Enqueue(Time.frameCount + ": " + message);
		_messagesChanged = true;
	}

	#endregion
}
