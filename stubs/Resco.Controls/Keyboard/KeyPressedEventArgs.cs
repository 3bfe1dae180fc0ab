// Stands in for Resco's Keyboard KeyPressedEventArgs (Windows CE): the key released, and whether the handler
// dealt with it.
using System;

namespace Resco.Controls.Keyboard
{
    /// <summary>
    /// Data of CustomKeyboard.KeyboardKeyUp: set <see cref="Handled"/> to stop the key being typed.
    /// </summary>
    public class KeyPressedEventArgs : EventArgs
    {
        public KeyPressedEventArgs(Key key)
        {
            Key = key;
        }

        public Key Key { get; }

        public bool Handled { get; set; }
    }
}
