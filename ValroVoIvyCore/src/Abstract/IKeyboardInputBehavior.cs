/*
 * Declares a keyboard input session. Properties expose its visibility, message text, type and
 * style. Three methods send a character, send a string or end input. Six parameterless events
 * report showing, hiding, text, end, type and style changes.
 */
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Helpers.Enums;
using ValroVo.IvyCore.Models;

namespace ValroVo.IvyCore.Abstract
{
    public interface IKeyboardInputBehavior
    {
        //SET UP Keyboard Status
        bool IsKeyboardShow { get; }
        string Message { get; }
        KeyboardType KeyboardType { get; }
        KeyboardStyle KeyboardStyle { get; }

        //KEYBOARD Action
        void KeyboardCharSend(char key);
        void KeyboardStringSend(string s);
        void KeyboardInputEnd();

        //Keyboard Event
        event DeviceEvent KeyboardShown;
        event DeviceEvent KeyboardHidden;
        event DeviceEvent KeyboardTextChanged;
        event DeviceEvent KeyboardInputEnded;
        event DeviceEvent KeyboardTypeChanged;
        event DeviceEvent KeyboardStyleChanged;
    }
}
