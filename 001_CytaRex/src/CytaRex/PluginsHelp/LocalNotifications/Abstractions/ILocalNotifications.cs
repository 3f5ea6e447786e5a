/*
 * Contract for showing local notifications now or at a given time; the integer id is what Cancel
 * later targets, and omitting it gives 0.
 */
using System;

namespace CytaRex.PluginsHelp.LocalNotifications.Abstractions
{
    public interface ILocalNotifications
    {
		void Show(string title, string body, int id = 0);
        void Show(string title, string body, int id, DateTime notifyTime);
		void Cancel(int id);
		void CancelAll();
    }
}
