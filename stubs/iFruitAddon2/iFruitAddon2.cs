// Stand-in for iFruitAddon2: a small working replacement with the members DMV calls. The player's call
// comes from the stand-in host (GTA.Native.Host.Dial).
using System.Collections.Generic;
using GTA;
using GTA.Native;

namespace iFruitAddon2
{
    public delegate void ContactAnsweredEvent(iFruitContact contact);

    public enum ContactIcon
    {
        ChatIcon
    }

    public class iFruitContact
    {
        public string Name;
        public int DialTimeout;
        public bool Active;
        public ContactIcon Icon;

        public event ContactAnsweredEvent Answered;

        public iFruitContact(string name)
        {
            Name = name;
        }

        internal void Answer()
        {
            Answered?.Invoke(this);
        }
    }

    public class CustomiFruit
    {
        public List<iFruitContact> Contacts = new List<iFruitContact>();

        // Answers the player's call to an active contact, once, after its DialTimeout; a call to no contact ends.
        public void Update()
        {
            iFruitContact contact = Contacts.Find(c => c.Active && c.Name == Host.Dialled);
            if (contact == null)
            {
                Host.Dialled = null;
            }
            else if (Game.GameTime >= Host.DialledAt + contact.DialTimeout)
            {
                Host.Dialled = null;
                contact.Answer();
            }
        }

        // Puts the phone away.
        public void Close(int delay)
        {
            // The delay is ignored; iFruitAddon2 closes the phone after it.
            Host.Dialled = null;
        }
    }
}
