/*
 * A WPF user control with a history text box and a message input box. Show disables UserKeyboard,
 * marks the panel visible and focuses the input, and Hide reverses this. Pressing Return hides the
 * input, passes its text to the onCommand subscribers and clears it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace ixroto
{
	public partial class ChatPannel : UserControl
	{
		public event Action<string> onCommand;

		public bool visible = false;

		public ChatPannel()
		{
			this.InitializeComponent();
			this.Loaded += this.ChatPannel_Loaded;
		}

		/// <summary>
		/// The KeyDown handler is attached here rather than in the constructor.
		/// </summary>
		private void ChatPannel_Loaded(object sender, RoutedEventArgs e)
		{
			this.TextBoxMessage.KeyDown += this.TextBoxMessage_KeyDown;
		}

		/// <summary>
		/// Chooses the branch only from the visible field, so it stays correct only while
		/// visibility changes go through Show and Hide.
		/// </summary>
		public virtual void Toggle()
		{
			if (visible)
			{
				Hide();
				return;
			}
			Show();
		}
		private void TextBoxMessage_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				// Hiding the box leaves visible true and UserKeyboard disabled until Hide runs.
				this.TextBoxMessage.Visibility = Visibility.Hidden;
				// The text is read before Clear below, so subscribers receive it; with no
				// subscribers it is discarded.
				if (onCommand != null) onCommand(this.TextBoxMessage.Text);
				this.TextBoxMessage.Clear();
			}
		}

		public void AppendText(string txt)
		{
			this.TextBoxHistory.AppendText(txt + "\n");
			this.TextBoxHistory.ScrollToEnd();
			// Also hides the input box but leaves visible unchanged.
			this.TextBoxMessage.Visibility = Visibility.Hidden;
		}
		public void Hide()
		{
			UserKeyboard.EnableAll();
			visible = false;
			this.TextBoxMessage.Visibility = Visibility.Hidden;
		}

		public void Show()
		{
			UserKeyboard.DisabledAll();
			visible = true;
			this.TextBoxMessage.Visibility = Visibility.Visible;
			this.TextBoxMessage.Focus();
		}


	}
}
