using UnityEngine;
using System.Collections.Generic;

//------------------------------------------------------------------------------

namespace TCar
{
    /// <summary>
    /// Has no behaviour of its own.
    /// </summary>
    public class PersonChatbook : MonoBehaviour
    {
        public PersonChatbook() {}
    }


    //-------------------------------------------------------------------------
    //     T U T O R I A L    C H A T    P A G E    S O U R C E    M E T A
    //-------------------------------------------------------------------------

    [System.Serializable]
    public class ChatBook
    {
        /// <summary>
        /// Index of the current page. It equals the list position as long as pages are only added
        /// through addPage.
        /// </summary>
        public int pid;
        public List<ChatPage> pages;
        public BookState state;

        public static bool debug;

        //--------------------------------------------------------------

        public ChatBook()
        {
            pages = new List<ChatPage>();
            // Every new book starts empty with pid 0. getCurrentPage on an empty book throws
            // ArgumentOutOfRangeException.
            clear();
        }

        //--------------------------------------------------------------

        public void clear()
        {
            // invalid or undefined
            pid = 0; 
            pages.Clear();
        }

        //--------------------------------------------------------------  
        // init the start page, call this start for browser start
        public void gotoPage(string pageName, GuiBubbleBrowser browser)
        {
            // define alias for init gotos
            if (pageName == "start") gotoPage(pages[0], browser);
        }

        /// <summary>
        /// The string overload only maps "start" to pages[0]; other names do nothing.
        /// </summary>
        public void gotoPage(ChatPage page, GuiBubbleBrowser browser)
        {
            // invalid page
            if (page == null)
            {
                // A null page leaves pid and the browser unchanged.
                Debug.LogError("ChatBook.gotoPage() Non-existing page (null) called!");
                return;
            }
            
            // set index of current page
            pid = page.pid;
            
            // update the content of button and button functions
            browser.updateButtons(page);
        }

        //--------------------------------------------------------------

        public ChatPage addPage(ChatPageType ptype)
        {
            // The pid is taken before Add, so it equals the new page's list index.
            ChatPage ch = new ChatPage(pages.Count, ptype);
            pages.Add(ch);
            return ch;
        }

        //--------------------------------------------------------------

        public ChatPage getCurrentPage()
        {
            return pages[pid];
        }

        //--------------------------------------------------------------

        public void addText(int pi, string t)
        {
            // pi must be an existing page index.
            pages[pi].text.Add(t);
        }
    }
}
