/*
 * Groups a PDF's text into numbered lines by overriding the PDFBox text stripper's writeString
 * hook. Each text run's glyph positions become CharInfo records, and the run is stored as a
 * WordMeta under an integer key in line.lineDic. A run joins the current key when its first glyph
 * lies on the same line as the previous run's last glyph; otherwise it opens a new key.
 * LineByHandle builds a Block from a Line returned by PDFBoxLib.HandleContentByLine.
 */
using org.apache.pdfbox.pdmodel;
using org.apache.pdfbox.util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace pdfResearch
{
    public class LineStripper : PDFTextStripper
    {
        public int index { get; set; }

        /// <summary>
        /// Most recently stored run; null until the first run arrives, which forces that run to
        /// open a new line.
        /// </summary>
        WordMeta lastWord;

        /// <summary>
        /// 行存储器
        /// </summary>
        public Line line = new Line();
        public LineStripper()
        {
            // AddNewWord increments before storing, so the first key in lineDic is 2, then 3, and
            // so on.
            index = 1;
        }

        /// <summary>
        /// 写文本
        /// </summary>
        /// <param name="text"></param>
        /// <param name="textPositions"></param>
        protected override void writeString(string text, java.util.List textPositions)
        {
            List<CharInfo> charInfoList = new List<CharInfo>();

            int nTextPositions = textPositions.size();
            // Empty runs return without touching lastWord or the dictionary, which also keeps the
            // First() call below from throwing on an empty list.
            if (nTextPositions == 0)
            {
                return;
            }
            else
            {
                for (int i = 0; i < nTextPositions; i++)
                {
                    TextPosition textPosition = textPositions.get(i) as TextPosition;
                    // XSize and YSize are truncated by the int cast, e.g. font size 10 with X
                    // scale 1.25 gives 12.
                    CharInfo item = new CharInfo
                    {
                        X = textPosition.getX(),
                        Y = textPosition.getY(),
                        XDirAdj = textPosition.getXDirAdj(),
                        YDirAdj = textPosition.getYDirAdj(),
                        FontSize = textPosition.getFontSize(),
                        Xscale = textPosition.getXScale(),
                        Yscale = textPosition.getYScale(),
                        Height = textPosition.getHeight(),
                        Space = textPosition.getWidthOfSpace(),
                        Width = textPosition.getWidth(),
                        Subfont = textPosition.getFont().getSubType(),
                        Basefont = textPosition.getFont().getBaseFont(),
                        IsBold = PrintTextLocatins2.IsBold(textPosition.getFont().getBaseFont()),
                        IsItalic = PrintTextLocatins2.IsItalic(textPosition.getFont().getBaseFont()),
                        XSize = (int)(textPosition.getFontSize() * textPosition.getXScale()),
                        YSize = (int)(textPosition.getFontSize() * textPosition.getYScale()),
                        Word = textPosition.getCharacter()
                    };
                    // A NaN space width is stored as 0.
                    if (float.IsNaN(item.Space))
                    {
                        item.Space = 0;
                    }

                    charInfoList.Add(item);
                }
            }


            if (lastWord == null)
            {
                AddNewWord(text, charInfoList);
            }
            else
            {
                var tar = charInfoList.First();
                var last = lastWord.WordChars.Last();
                // Only the previous run's last glyph and this run's first glyph are compared.
                if (Word.IsSameLine(last, tar))
                {
                    lastWord = new WordMeta()
                    {
                        Index = index,
                        Text = new StringBuilder(text),
                        WordChars = charInfoList,
                    };

                    // The key already exists because a non-null lastWord means AddNewWord has
                    // already run for the current index.
                    line.lineDic[index].Add(lastWord);
                }
                else
                {
                    AddNewWord(text, charInfoList);
                }
            }
        }

        /// <summary>
        /// 添加新词
        /// </summary>
        private void AddNewWord(string text, List<CharInfo> charList)
        {
            index += 1;
            lastWord = new WordMeta()
            {
                Index = index,
                Text = new StringBuilder(text),
                WordChars = charList,
            };
            // Dictionary.Add throws on a duplicate key; index only increases, so each new key is
            // unused.
            line.lineDic.Add(index, new List<WordMeta>() { lastWord });
        }
    }

    /// <summary>
    /// 根据行解析的handle,继承抽象类,重写GetBlock方法
    /// </summary>
    public class LineByHandle : AbstractHandle
    {
        public LineByHandle(string filePath) : base(filePath) { }

        public override Block GetBlock()
        {
            Line line = PDFBoxLib.HandleContentByLine(FilePath);
            Block block = new Block();
            block.MakeBlock(line.lineDic);
            return block;
        }
    }
}
