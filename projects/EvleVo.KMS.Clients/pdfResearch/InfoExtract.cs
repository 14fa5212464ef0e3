/*
 * Wraps a piece of text and splits it into lines on '\n'. It also records the title result taken
 * from a block.
 */
using System;

namespace pdfResearch
{
    public class InfoExtract
    {
        public HandleResult Title
        {
            get;
            set;
        }
        public string[] Sentences
        {
            get;
            set;
        }
        public string Text
        {
            get;
            set;
        }
        public InfoExtract(string text)
        {
            // A null text throws here. A '\r' before each '\n' stays at the end of its line.
            Sentences = text.Split('\n');
            Text = text;
        }
        public InfoExtract()
        {

        }


        public HandleResult ExtractTitle(Block block,string realtitle)
        {
            // The result is stored in Title as well as returned, so later reads of Title return
            // the latest extraction.
            Title = TitleHandle.GetTitle(block, false);

            return Title;
        }
       

    }
}
