using System;
using System.Windows.Forms;
using System.Drawing;

namespace Melbelor.QT.Text
{
	/// <summary>
	/// Inheriting the resource class makes the localized messages reachable through NQCTxt.
	/// </summary>
	public class NQCTxt : Melbelor.QT.Text.Properties.Resources
	{
        public static string WrapString(string str, Font font, int nMaxWidth)
        {
            // A zero or negative width returns an empty string before any measuring.
            if (nMaxWidth <= 0)
            {
                return string.Empty;
            }
            //Stringの長さがmaxWidthより長い場合
            Size sizeText = TextRenderer.MeasureText(str, font);
            // Text strictly narrower than the width is returned unchanged.
            if (sizeText.Width < nMaxWidth)
            {
                return str;
            }

            // With no arguments, Split breaks on any whitespace, and consecutive whitespace
            // produces empty entries.
            string[] words = str.Split();			//1単語の配列
            int i;
            string newText = "";								//処理後のString
            string lineText = "";								//1行のString
            string lastOneText = "";							//1行のStringの（最後の単語を含まない）前の部分
            int size = 0;								//1行のStringのサイズ
            for (i = 0; i < words.Length; i++)
            {
                //次の単語が付け加えられます
                lineText = AddSpaceIfNeed(lineText) + words[i];
                //直前の単語を含む文のサイズ
                sizeText = TextRenderer.MeasureText(lineText, font);

                int tempSize = sizeText.Width;

                //直前の単語を含む文のサイズはmaxWidthがオーヴァーする場合 
                if (tempSize > nMaxWidth)
                {
                    //直前に行のサイズはmaxWidthの半分を超えた場合、新文字列に\r\nを加えます。
                    if (size > nMaxWidth * 0.5f)
                    {
                        // When the line is more than half full, the break goes before the word and
                        // the whole word moves to the next line.
                        newText = newText + "\r\n";
                    }
                    else
                    {
                        // The measured prefix includes the words already on this line, so the
                        // split point takes their width into account.
                        string linePrefix = AddSpaceIfNeed(lastOneText);
                        System.Text.StringBuilder builder = new System.Text.StringBuilder(linePrefix);
                        int j = 0;
                        while (true)
                        {
                            sizeText = TextRenderer.MeasureText(builder.ToString(), font);
                            if (sizeText.Width >= nMaxWidth)
                            {
                                break;
                            }
                            builder.Append(words[i][j]);
                            j++;
                        }
                        // After the loop, the last character appended is the one that made the
                        // line reach the width, so stepping back one keeps only what fits. For
                        // example, if adding the fifth character reaches nMaxWidth, j becomes 5
                        // and the first 4 characters stay on this line. An empty line keeps at least
                        // one character, so that a character wider than the line still moves on.
                        j = Math.Max(j - 1, lastOneText.Length > 0 ? 0 : 1);

                        newText = AddSpaceIfNeed(newText) + words[i].Substring(0, j) + "\r\n";
                        // The rest of the split word replaces the array entry, so when the word is
                        // tried again only the unplaced part is measured.
                        words[i] = words[i].Substring(j);
                    }
                    // These resets, together with the index step back below, retry the same word
                    // (or its remainder) on a fresh line.
                    lastOneText = "";
                    lineText = "";
                    size = 0;

                    //ループは再実行するべきですので、-１します。
                    i -= 1;
                }

                    //直前の単語を含む文のサイズはmaxWidthが超えていない場合 
                else
                {
                    //直前の単語を新文字列に追加します。
                    newText = AddSpaceIfNeed(newText) + words[i];

                    //直前の単語の前の部分を位置処理用を登録します。
                    lastOneText = AddSpaceIfNeed(lastOneText) + words[i];

                    //直前の単語を含む文のサイズを記録します。
                    size = tempSize;
                }
            }
            return newText;
        }
        /// <summary>
		/// 必要に応じてスペースを含む文字列を返します。
        /// 1.判断base文章が"\n"で終わる場合、直接返します。
        /// 2.スペースの追加
		/// </summary>
        /// <param name="strBase">１つのスペースを含む文字列</param>
		/// <returns>必要に応じてスペースを含む文字列</returns>
        private static string AddSpaceIfNeed(string strBase)
        {
            // An empty string gets no space, so the first word has no leading space. Text ending
            // in "\n" also gets none, so a new line starts without one.
            if (strBase.Length > 0)
            {
                if (!strBase.EndsWith("\n"))
                {
                    strBase = strBase + " ";
                }
            }

            return strBase;
        }
        /// <summary>
        /// ...を付けて、文章を省略して表示します。
        /// </summary>
        /// <param name="str">処理した文章</param>
        /// <param name="font">フォント情報</param>
        /// <param name="nMaxWidth">ラベルの幅</param>
        /// <returns>...を付けた文章</returns>
        public static string EllipseString(string str, Font font, int nMaxWidth)
        {
            //Stringの長さがmaxWidthより長い場合
            Size sizeText = TextRenderer.MeasureText(str, font);
            if (sizeText.Width < nMaxWidth)
            {
                return str;
            }

            //新しい文字列
            string strNew = "";
            //...の表記方法を表示するの文章
            System.Text.StringBuilder builder = new System.Text.StringBuilder("...");
            int nCountSrouce = 0;
            while (true)
            {
                //概念の文章の長さを測定する
                sizeText = TextRenderer.MeasureText(builder.ToString(), font);
                // Stops as soon as the candidate reaches the width, so strNew holds the last
                // candidate that fit. If "..." alone is too wide, the result is an empty string.
                if (sizeText.Width >= nMaxWidth)
                {
                    //概念の文章の長さはlabelの幅をオーヴァーしました。
                    break;
                }

                //処理完成の文章を文章を記録します。
                strNew = builder.ToString();

                //概念の文章に次の単語を追加します。
                //"..."の前に追加するので、((builder.Length) - 3)を表示する
                builder.Insert(builder.Length - 3, str[nCountSrouce]);
                nCountSrouce += 1;
            }
            return strNew;
        }
	}
}
