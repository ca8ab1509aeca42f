// Stand-in for the Android support library's AlertDialog (Xamarin.Android.Support.v7.AppCompat):
// a shown dialog stays on the screen until the device presses one of its buttons.
using Android.Content;
using Android.Runtime;
using System;
using System.Collections.Generic;

namespace Android.Support.V7.App
{
    public class AlertDialog
    {
        internal Context Owner;
        internal string Title;
        internal string Message;
        internal readonly Dictionary<string, EventHandler<DialogClickEventArgs>> Buttons = new Dictionary<string, EventHandler<DialogClickEventArgs>>();

        public class Builder
        {
            private readonly AlertDialog _dialog = new AlertDialog();

            public Builder(Context context) { _dialog.Owner = context; }

            public Builder SetTitle(int titleId) { _dialog.Title = Res.Text(titleId); return this; }
            public Builder SetMessage(int messageId) { _dialog.Message = Res.Text(messageId); return this; }
            public Builder SetNeutralButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetButton(textId, handler);
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetButton(textId, handler);

            /// <summary>
            /// Keyed by text, so a neutral and a negative button with equal text merge into one;
            /// Android keeps each kind in its own slot.
            /// </summary>
            private Builder SetButton(int textId, EventHandler<DialogClickEventArgs> handler)
            {
                _dialog.Buttons[Res.Text(textId)] = handler;
                return this;
            }

            public AlertDialog Show()
            {
                Host.Dialog = _dialog;
                return _dialog;
            }
        }
    }
}
