using UnityEngine;
using System.Collections.Generic;

namespace TCar
{
    // Info pages are read and turned by a tap; on a Cargo page a tap on a unit's row marks it dumped.
    public enum ChatPageType { Info, Cargo }

    // Free: no dialog; Opening: started, first page shows next frame; Open: taking taps.
    public enum BookState { Free, Opening, Open }

    [System.Serializable]
    public class ChatPage
    {
        public int pid;
        public ChatPageType type;
        public List<string> text;

        public ChatPage(int pid, ChatPageType type)
        {
            this.pid = pid;
            this.type = type;
            text = new List<string>();
        }
    }
}
