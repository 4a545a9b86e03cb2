/*
 * Runs a text calculator in three stages that share the public Expression field and the lists
 * declared below. buttonExecute_Click cleans the typed text and then calls a series of shaping
 * passes that rewrite Expression in place: names of constants become digits, implicit products are
 * marked with "･", and postfix, binary and prefix operators, signs and powers get explicit
 * parentheses or the "∓" marker. RPN then splits the shaped string into tokens and fills ExpList,
 * ExpIndex, Number and Operator with a postfix sequence. calc evaluates that sequence on the
 * Result stack, reading the Deg/Rad radio buttons for trigonometry. The passes must run in the
 * order the handler calls them, because each one finds operands by the parentheses the earlier
 * ones added.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace MyCalc
{
    public partial class Form1 : Form
    {
        //オリジナルの計算式を成型して保持する変数
        public string Expression;

        //使用するリスト
        //・ExpIndex：

        public List<int> ExpIndex = new List<int>();

        //・ExpList：値の型を格納オブジェクトのインデックスを登録
        //　例）1(int)：Operator 0(int)：Number
        //　最終要素のインデックスと総要素数から値の型を取得できる

        public List<int> ExpList = new List<int>();

        //・Number：数値を格納

        public List<double> Number = new List<double>();

        //・Operator：記号を格納

        public List<string> Operator = new List<string>();

        //・Temp：逆ポーランド記法への変換中に記号を一時的に保持する変数

        public List<string> Temp = new List<string>();

        //・Result：計算結果を保持する変数
        //　途中式の結果を逐次更新していく
        //　最終結果が配列の要素に格納される

        public List<double> Result = new List<double>();

        //コンストラクタ

        public Form1()
        {
            // radioButtonDeg is created inside InitializeComponent, so that call must come first;
            // Deg starts checked, and calc converts trig arguments and inverse results between
            // degrees and radians only while it stays checked.
            InitializeComponent();
            radioButtonDeg.Checked = true;
        }

        //UIにクローズメソッドを呼び出すイベントハンドラを設定

        private void buttonExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        //UIに消去処理を行うイベントハンドラを設定

        private void buttonClear_Click(object sender, EventArgs e)
        {
            // Only the three text boxes are emptied; Expression and the lists keep the last run's
            // data until RPN and calc clear them on the next calculation.
            textBoxExpression.Text = "";
            textBoxRPN.Text = "";
            textBoxResult.Text = "";
        }

        //入力されたオリジナル式を逆ポーランド記法の形式にし、計算を行う

        private void buttonExecute_Click(object sender, EventArgs e)
        {
            // The four clean-up steps leave a single-line, half-width, lower-case string without
            // spaces, which every later pass assumes, since they match names such as "sin" or
            // "per" character by character.
            Expression = textBoxExpression.Text.Replace(Environment.NewLine, "");                                         //<- 文字列整理①　文字列の中にある改行文字を削除
            Expression = Strings.StrConv(Expression, VbStrConv.Narrow);                                                    //<- 文字列整理②　全角文字を半角に変換
            Expression = Expression.ToLower();                                                                             //<- 文字列整理③　文字列の中にあるアルファベットを小文字に変換
            Expression = Expression.Replace(" ", "");                                                                      //<- 文字列整理④　文字列の中にある空白を削除

            // Constants are replaced first so that "2pi" becomes "2･" followed by the digits of
            // Math.PI, which the dot pass right after can then group as one operand.
            定数変換成型("pi", Math.PI.ToString());
            定数変換成型("e", Math.E.ToString());

            // The pass order matters because each later pass reads an operand only as a run of
            // digits and bracketed groups, so dot chains and "!" must already be wrapped for a
            // function to take them whole: "sin3!" becomes "sin(3!)" here and later "(sin(3!))",
            // so sin receives 3! = 6.
            ドット演算子成型();
            後置演算子成型("!");
            二値演算子成型("per");
            二値演算子成型("com");
            // Each prefix call skips an occurrence directly after "a", so running "sin" before
            // "asin" leaves "asin30" untouched until the "asin" call wraps it as "(asin30)".
            前置演算子成型("sin");
            前置演算子成型("cos");
            前置演算子成型("tan");
            前置演算子成型("asin");
            前置演算子成型("acos");
            前置演算子成型("atan");
            前置演算子成型("root");
            前置演算子成型("ln");
            前置演算子成型("log");

            // A "-" counts as a sign rather than subtraction when it is first or follows anything
            // other than a digit, ".", "!" or ")"; a string of one character is left alone, and
            // the last character is never examined since a sign needs something after it.
            if (Expression.Length > "-".Length)
            {
                //マイナス符号があれば「公式変換」に
                for (int i = 0; i < Expression.Length - "-".Length; i++)
                {
                    if (Expression.Substring(i, "-".Length) == "-")
                    {
                        //マイナス符号の直前に数値がない
                        bool IsMinus = false;
                        if (i > 0)
                        {
                            //先頭以外
                            if (!isNumberChar(Expression.Substring(i - 1, 1)) && Expression.Substring(i - 1, 1) != "!" && Expression.Substring(i - 1, 1) != ")")
                            {
                                //直前の記号は数値・"!"・")"以外
                                IsMinus = true;
                            }
                        }
                        else
                        {
                            //先頭
                            IsMinus = true;
                        }

                        //かつ次の文字が数値か丸括弧
                        if (IsMinus)
                        {
                            // A sign before a digit is swapped for "∓" in place, which keeps the
                            // length, so i and the loop bound stay valid: "2*-3" becomes "2*∓3".
                            // Otherwise the signed operand is measured by the bracket-counting
                            // loop below.
                            if (isNumberChar(Expression.Substring(i + "-".Length, 1)) == true)
                            {
                                //数値
                                Expression = Expression.Substring(0, i) + "∓" + Expression.Substring(i + "-".Length);
                            }
                            else
                            {
                                //丸括弧
                                int j = 0, k = 0;
                                bool IsNum = false;
                                // The scan stops at the first non-digit at depth 0 after a digit
                                // has been seen; for "-(2+3)*4" that is the ")" at index 5, so j
                                // includes it, Substring(i + 1, j - i) is "(2+3)", and the result
                                // is "∓((2+3))*4".
                                for (int l = i + "-".Length; l < Expression.Length; l++)
                                {
                                    j = l;
                                    string m = Expression.Substring(l, 1);
                                    if (m == "(")
                                    {
                                        //丸括弧が開くごとに+１
                                        k++;
                                    }
                                    else if (m == ")")
                                    {
                                        //丸括弧が閉じるごとに-１
                                        k--;
                                    }

                                    if (isNumberChar(Expression.Substring(l, 1)))
                                    {
                                        IsNum = true;
                                    }
                                    if ((!isNumberChar(Expression.Substring(l, 1)) && k == 0) && IsNum)
                                    {
                                        break;
                                    }
                                }
                                // Replacing one "-" with "∓(" and adding ")" lengthens Expression
                                // by two; the loop bound is read again on every pass, and i next
                                // moves to the "(" just written, which is not a "-".
                                Expression = Expression.Substring(0, i) + "∓(" + Expression.Substring(i + "-".Length, j - i) + ")" + Expression.Substring(j + 1);
                            }
                        }
                    }
                }
            }

            //マイナス変換が終わったので、試しに掛け算を補足してあげます

            for (int i = 1; i < Expression.Length; i++)
            {
                //数値・")"の後ろに"("が来たら、間に"*"を補足
                if ((isNumberChar(Expression.Substring(i - 1, 1)) || Expression.Substring(i - 1, 1) == ")") && Expression.Substring(i, 1) == "(")
                {
                    // The inserted "*" pushes the "(" to i + 1, so the next pass sees "*" before
                    // "(" and adds nothing more. This turns "2(3+4)" into "2*(3+4)" and, since the
                    // prefix pass turned "2sin30" into "2(sin30)", gives "2*(sin30)".
                    Expression = Expression.Substring(0, i) + "*" + Expression.Substring(i);
                }
            }

            //累乗演算子を後ろから順に読み取り、その前後を丸括弧でくくっていきます

            int N = Expression.LastIndexOf("^");                                                                          //<- ユーザーが入力した累乗演算子の出現位置を末尾から取得

            // Powers are handled from the last "^" backwards, which makes them right-associative:
            // "2^3^2" first becomes "2^((3)^2)" and then "((2)^((3)^2))". The test N > 0 also ends
            // the loop when no "^" is left (-1), and a "^" at index 0 is never wrapped.
            while (N > 0)
            {
                int R = 0, z = 0;
                // Finds the end of the exponent: the first non-digit at bracket depth 0, where a
                // "∓" right after "^" belongs to the exponent. If none is found, R is the last
                // index and the ")" is appended.
                for (int i = N + 1; i < Expression.Length; i++)
                {
                    R = i;
                    string S = Expression.Substring(i, 1);
                    if (S == "(")
                    {
                        //丸括弧が開くごとに+１
                        z += 1;
                    }
                    if (S == ")")
                    {
                        //丸括弧が閉じるごとに-１
                        z -= 1;
                    }

                    // The "∓" exception keeps a signed exponent whole: for "2^∓3" the scan runs to
                    // the end, the text becomes "((2)^∓3)", and RPN turns it into 2 3 ∓ ^, which
                    // calc evaluates to 0.125.
                    if (!isNumberChar(S) && z == 0 && !(i == N + 1 && S == "∓"))
                    {
                        break;
                    }
                }
                // If R is the last index the ")" is appended; otherwise it is inserted in front of
                // the character at R, so "2^3+1" becomes "2^3)+1", and when R sits on a group's
                // closing ")" the new ")" lands next to it with the same effect.
                if (R == Expression.Length - 1)
                {
                    Expression += ")";
                }
                else
                {
                    Expression = Expression.Substring(0, R) + ")" + Expression.Substring(R);
                }
                // This ")" closes the base; the "^" moves to N + 1 while the base still ends at N
                // - 1, which is where the leftward scan starts. "1+2^3" is now "1+2)^3)".
                Expression = Expression.Substring(0, N) + ")" + Expression.Substring(N);
                int L = 0; z = 0;
                // Scanning left counts ")" up and "(" down and stops at the first non-digit where
                // the depth is 0 or less, so a bracketed base is crossed whole; for "1+2)^3)" it
                // stops at "+" (L = 1) and the insert below gives "1+((2)^3)".
                for (int i = N - 1; i >= 0; i--)
                {
                    L = i;
                    string P = Expression.Substring(i, 1);
                    if (P == ")")
                    {
                        //丸括弧が開くごとに+１
                        z += 1;
                    }
                    if (P == "(")
                    {
                        //丸括弧が閉じるごとに-１
                        z -= 1;
                    }

                    if (!isNumberChar(P) && z <= 0)
                    {
                        break;
                    }
                }

                // When L is 0 the "((" goes before everything, in front of index 0 itself rather
                // than after it.
                if (L == 0)
                {
                    Expression = "((" + Expression;
                }
                else
                {
                    Expression = Expression.Substring(0, L + 1) + "((" + Expression.Substring(L + 1);
                }

                // The search restarts just before the old position, so the "^" already wrapped is
                // not found again; in "2^((3)^2)" it finds the "^" at index 1.
                N = Expression.LastIndexOf("^", N - 1);                                                                 //<- N番目から先頭方向に向かってユーザーが入力した累乗演算子の出現位置を取得
            }

            // RPN pads every token with spaces and stores that back into Expression, so the shaped
            // line shown next is the spaced form, and it fills the lists read by the display loop
            // and by calc.
            RPN();

            textBoxRPN.Text = "成型：" + Expression + Environment.NewLine + "RPN：";
            // ExpList[i] tells whether the i-th postfix token is a number (0) or an operator (1),
            // and ExpIndex[i] is its position in Number or Operator; "2*(3+4)" is listed as 2 3 4
            // + *.
            for (int i = 0; i < ExpList.Count; i++)
            {
                if (ExpList[i] == 0)
                {
                    textBoxRPN.Text += Number[ExpIndex[i]].ToString() + " ";
                }
                else
                {
                    textBoxRPN.Text += Operator[ExpIndex[i]] + " ";
                }
            }

            calc();

            textBoxResult.Text = "";
            // calc leaves exactly one value when the expression is well formed. An empty stack
            // means either no input or a rejected operation, and more than one value means
            // operands were left over; only no input asks for an expression.
            if (Result.Count == 1)
            {
                textBoxResult.Text = Result[0].ToString();
            }
            else
            {
                if (Result.Count == 0 && Expression == "")
                {
                    textBoxResult.Text = "上のテキストボックスに式を入力してください。";
                }
                else
                {
                    textBoxResult.Text = "Error";
                }
            }
        }

        //定数を「たいせつな定数 ドット演算子 数値」の構造に成型

        private void 定数変換成型(string Cnt, string Val)
        {
            // Replaces each occurrence of Cnt with the digits in Val and puts "･" on every side
            // where the neighbour is a digit or "."; the start, the middle and the end are handled
            // separately because the middle loop reads one character on each side, and text
            // shorter than Cnt is left alone.
            if (Expression.Length >= Cnt.Length)
            {
                //「pi*(～)」の式にも対応
                if (Expression.Substring(0, Cnt.Length) == Cnt)
                {
                    // At the start only the right neighbour matters: "pi2" becomes Val + "･2",
                    // "pi*2" just loses the name, and a text that is exactly "pi" becomes Val.
                    if (Expression.Length > Cnt.Length)
                    {
                        if (isNumberChar(Expression.Substring(Cnt.Length, 1)))
                        {
                            //「piに数値」はドット演算子
                            Expression = Val + "･" + Expression.Substring(Cnt.Length);
                        }
                        else
                        {
                            Expression = Val + Expression.Substring(Cnt.Length);
                        }
                    }
                    else
                    {
                        Expression = Val + Expression.Substring(Cnt.Length);
                    }
                }

                //その他の場合（「2*(pi*2)」の式にも対応）

                for (int i = 1; i < Expression.Length - Cnt.Length; i++)
                {
                    //先頭文字と最終文字はやらない
                    if (Expression.Substring(i, Cnt.Length) == Cnt)
                    {
                        // Comparing the three characters from i - 1 with "per" skips the "e"
                        // inside "per", so "5per2" keeps its operator name; the loop bound keeps i
                        // + Cnt.Length inside the string for the right-neighbour check.
                        if (Expression.Substring(i - 1, "per".Length) != "per")
                        {
                            //間「数値かpi」（すべてドット演算子とする）
                            if (isNumberChar(Expression.Substring(i - 1, 1)) && isNumberChar(Expression.Substring(i + Cnt.Length, 1)))
                            {
                                // With digits on both sides the constant becomes the middle factor
                                // of a dot chain: "2pi3" turns into "2･" + Val + "･3".
                                Expression = Expression.Substring(0, i) + "･" + Val + "･" + Expression.Substring(i + Cnt.Length);
                            }
                            else if (isNumberChar(Expression.Substring(i - 1, 1)) && !isNumberChar(Expression.Substring(i + Cnt.Length, 1)))
                            {
                                Expression = Expression.Substring(0, i) + "･" + Val + Expression.Substring(i + Cnt.Length);
                            }
                            else if (!isNumberChar(Expression.Substring(i - 1, 1)) && isNumberChar(Expression.Substring(i + Cnt.Length, 1)))
                            {
                                Expression = Expression.Substring(0, i) + Val + "･" + Expression.Substring(i + Cnt.Length);
                            }
                            else
                            {
                                Expression = Expression.Substring(0, i) + Val + Expression.Substring(i + Cnt.Length);
                            }
                        }
                    }
                }

                //末尾文字になるパターンをやる

                if (Expression.Substring(Expression.Length - Cnt.Length, Cnt.Length) == Cnt)
                {
                    //数値
                    if (isNumberChar(Expression.Substring(Expression.Length - Cnt.Length - 1, 1)))
                    {
                        // A trailing name after a digit becomes a product: "2pi" ends as "2･" +
                        // Val, while "2*pi" only has the name replaced.
                        Expression = Expression.Substring(0, Expression.Length - Cnt.Length) + "･" + Val;
                    }
                    else
                    {
                        Expression = Expression.Substring(0, Expression.Length - Cnt.Length) + Val;
                    }
                }
            }
        }

        //ドット演算子の成型（例：3*3･9･2*8 ⇒ 3*(3･9･2)*8)

        private void ドット演算子成型()
        {
            // Wraps each chain of "･" products in parentheses so it stays one operand for the
            // later passes. In "3*3･9･2*8" the "･" at i = 3 gives j = 1 (the "*"), m = 7 (the next
            // "*"), and characters 2 to 6 are wrapped. Text shorter than three characters cannot
            // hold an operand on both sides and is skipped.
            if (Expression.Length >= "･".Length + 2)
            {
                for (int i = 1; i < Expression.Length - "･".Length; i++)
                {
                    if (Expression.Substring(i, "･".Length) == "･")
                    {
                        int j = 0, k = 0;
                        // Each scan may run one step past its end (l = -1 on the left, l = Length
                        // on the right), so j = -1 or m = Length marks a chain reaching the start
                        // or end; digits, "." and further "･" are passed over, and brackets are
                        // counted so a bracketed factor is crossed whole.
                        for (int l = i - 1; l >= -1; l--)
                        {
                            j = l;
                            if (l != -1 && Expression.Substring(l, 1) == ")")
                            {
                                k += 1;
                            }
                            else if (l != -1 && Expression.Substring(l, 1) == "(")
                            {
                                k -= 1;
                            }
                            else if (l != -1 && !isNumberChar(Expression.Substring(l, 1)) && Expression.Substring(l, 1) != "･" && k == 0)
                            {
                                break;
                            }
                        }
                        int m = 0; k = 0;
                        for (int l = i + 1; l <= Expression.Length; l++)
                        {
                            m = l;
                            if (l != Expression.Length && Expression.Substring(l, 1) == "(")
                            {
                                k += 1;
                            }
                            else if (l != Expression.Length && Expression.Substring(l, 1) == ")")
                            {
                                k -= 1;
                            }
                            else if (l != Expression.Length && !isNumberChar(Expression.Substring(l, 1)) && Expression.Substring(l, 1) != "･" && k == 0)
                            {
                                break;
                            }
                        }

                        // The four cases differ only in whether text remains before j + 1 or after
                        // m; in each, the chain from j + 1 to m - 1 is put between one "(" and one
                        // ")".
                        if (j == -1 && m == Expression.Length)
                        {
                            //文字列全体がドット演算子
                            Expression = "(" + Expression + ")";
                        }
                        else if (j == -1)
                        {
                            //先頭がドット演算子
                            Expression = "(" + Expression.Substring(0, m) + ")" + Expression.Substring(m);
                        }
                        else if (m == Expression.Length)
                        {
                            //末尾がドット演算子
                            Expression = Expression.Substring(0, j + 1) + "(" + Expression.Substring(j + 1, m - j - 1) + ")";
                        }
                        else
                        {
                            //文字列の途中
                            Expression = Expression.Substring(0, j + 1) + "(" + Expression.Substring(j + 1, m - j - 1) + ")" + Expression.Substring(m);
                        }

                        // i becomes m - 1 and the loop adds one; because the "(" shifted the text
                        // right by one, i then points at the chain's last character, so the other
                        // "･" in the same chain are not wrapped again.
                        i += m - i - 1;
                    }
                }
            }
        }

        //二値演算子の成型（左右の数値に対して丸括弧でかこむ）

        private void 二値演算子成型(string Op)
        {
            // Wraps each binary operator together with both operands, an operand being a run of
            // digits and bracketed groups that holds at least one digit; for "5per2+1" the left
            // scan runs off the start (j = -1), the right scan stops at "+" (m = 5), and the
            // result is "(5per2)+1".
            if (Expression.Length >= Op.Length + 2)
            {
                for (int i = 1; i <= Expression.Length - Op.Length; i++)
                {
                    if (Expression.Substring(i, Op.Length) == Op)
                    {
                        int j = 0, k = 0; bool IsNum = false;
                        // IsNum delays the stop until a digit has been passed, and brackets are
                        // taken by the earlier else-if branches, so a ")" or "(" never ends the
                        // operand itself; only another non-digit at depth 0 does.
                        for (int l = i - 1; l >= -1; l--)
                        {
                            j = l;
                            if (l != -1 && Expression.Substring(l, 1) == ")")
                            {
                                k += 1;
                            }
                            else if (l != -1 && Expression.Substring(l, 1) == "(")
                            {
                                k -= 1;
                            }
                            else if (l != -1 && isNumberChar(Expression.Substring(l, 1)))
                            {
                                IsNum = true;
                            }
                            else if (!(l == -1) && IsNum && !isNumberChar(Expression.Substring(l, 1)) && k == 0)
                            {
                                break;
                            }
                        }
                        int m = 0; k = 0; IsNum = false;
                        for (int l = i + Op.Length; l <= Expression.Length; l++)
                        {
                            m = l;
                            if (l != Expression.Length && Expression.Substring(l, 1) == "(")
                            {
                                k += 1;
                            }
                            else if (l != Expression.Length && Expression.Substring(l, 1) == ")")
                            {
                                k -= 1;
                            }
                            else if (l != Expression.Length && isNumberChar(Expression.Substring(l, 1)))
                            {
                                IsNum = true;
                            }
                            else if (!(l == Expression.Length) && IsNum && !isNumberChar(Expression.Substring(l, 1)) && k == 0)
                            {
                                break;
                            }
                        }
                        if (j == -1 && m == Expression.Length)
                        {
                            //文字列全体が二値演算子の式
                            Expression = "(" + Expression + ")";
                        }
                        else if (j == -1)
                        {
                            //先頭が二値演算子の式
                            Expression = "(" + Expression.Substring(0, m) + ")" + Expression.Substring(m);
                        }
                        else if (m == Expression.Length)
                        {
                            //末尾が二値演算子の式
                            Expression = Expression.Substring(0, j + 1) + "(" + Expression.Substring(j + 1, m - j - 1) + ")";
                        }
                        else
                        {
                            //文字列の途中
                            Expression = Expression.Substring(0, j + 1) + "(" + Expression.Substring(j + 1, m - j - 1) + ")" + Expression.Substring(m);
                        }
                        // The inserted "(" moved the operator right by one, so adding Op.Length
                        // here and the loop's own increment leave i just after the operator name.
                        i += Op.Length + "(".Length - 1;
                    }
                }
            }
        }

        //"sin ～"を"sin(～)"に成型

        private void 前置演算子成型(string Op)
        {
            // Wraps each prefix function with its argument; the left edge is fixed just before the
            // name (j = i - 1) and only the argument is scanned, with the same digit-and-bracket
            // rule as the binary pass, so "sin30+1" becomes "(sin30)+1" and "sin(30)" is wrapped
            // whole as "(sin(30))".
            if (Expression.Length >= Op.Length + 1)
            {
                for (int i = 0; i <= Expression.Length - Op.Length; i++)
                {
                    if (Expression.Substring(i, Op.Length) == Op)
                    {
                        if (i == 0 || Expression.Substring(i - 1, 1) != "a") //「asin」などの「sin」部分は対象外
                        {
                            int k;
                            int j = i - 1;
                            k = 0;
                            int l = 0; bool IsNum = false;
                            for (int n = i + Op.Length; n <= Expression.Length; n++)
                            {
                                k = n;
                                if (n != Expression.Length && Expression.Substring(n, 1) == "(")
                                {
                                    l += 1;
                                }
                                else if (n != Expression.Length && Expression.Substring(n, 1) == ")")
                                {
                                    l -= 1;
                                }
                                else if (n != Expression.Length && isNumberChar(Expression.Substring(n, 1)))
                                {
                                    IsNum = true;
                                }
                                else if (!(n == Expression.Length) && IsNum && !isNumberChar(Expression.Substring(n, 1)) && l == 0)
                                {
                                    break;
                                }
                            }
                            if (j == -1 && k == Expression.Length)
                            {
                                //文字列全体が前置演算子の式
                                Expression = "(" + Expression + ")";
                            }
                            else if (j == -1)
                            {
                                //先頭が前置演算子の式
                                Expression = "(" + Expression.Substring(0, k) + ")" + Expression.Substring(k);
                            }
                            else if (k == Expression.Length)
                            {
                                //末尾が前置演算子の式
                                Expression = Expression.Substring(0, j + 1) + "(" + Expression.Substring(j + 1, k - j - 1) + ")";
                            }
                            else
                            {
                                //文字列の途中
                                Expression = Expression.Substring(0, j + 1) + "(" + Expression.Substring(j + 1, k - j - 1) + ")" + Expression.Substring(k);
                            }
                            // The step skips the name, which the inserted "(" moved right by one,
                            // so the same occurrence is not wrapped twice.
                            i += Op.Length + "(".Length - 1;
                        }
                    }
                }
            }
        }

        private void 後置演算子成型(string Op)
        {
            // Wraps each "!" with its operand: the left scan works as in the binary pass and the
            // right edge is fixed just after "!" (m = i + 1). "3+4!" becomes "3+(4!)", the left
            // scan stopping at "+" with j = 1.
            if (Expression.Length >= Op.Length + 1)
            {
                for (int i = 1; i <= Expression.Length - Op.Length; i++)
                {
                    if (Expression.Substring(i, Op.Length) == Op)
                    {
                        int j = 0, k = 0; bool IsNum = false;
                        for (int l = i - 1; l >= -1; l--)
                        {
                            j = l;
                            if (l != -1 && Expression.Substring(l, 1) == ")")
                            {
                                k += 1;
                            }
                            else if (l != -1 && Expression.Substring(l, 1) == "(")
                            {
                                k -= 1;
                            }
                            else if (l != -1 && isNumberChar(Expression.Substring(l, 1)))
                            {
                                IsNum = true;
                            }
                            else if (!(l == -1) && IsNum && !isNumberChar(Expression.Substring(l, 1)) && k == 0)
                            {
                                break;
                            }
                        }

                        int m = i + 1;
                        if (j == -1 && m == Expression.Length)
                        {
                            //文字列全体が後置演算子の式
                            Expression = "(" + Expression + ")";
                        }
                        else if (j == -1)
                        {
                            //先頭が後置演算子の式
                            Expression = "(" + Expression.Substring(0, m) + ")" + Expression.Substring(m);
                        }
                        else if (m == Expression.Length)
                        {
                            //末尾が後置演算子の式
                            Expression = Expression.Substring(0, j + 1) + "(" + Expression.Substring(j + 1, m - j - 1) + ")";
                        }
                        else
                        {
                            //文字列の途中
                            Expression = Expression.Substring(0, j + 1) + "(" + Expression.Substring(j + 1, m - j - 1) + ")" + Expression.Substring(m);
                        }
                        // After this step and the loop increment, i points at the ")" just placed
                        // after the "!".
                        i += Op.Length + "(".Length - 1;
                    }
                }
            }
        }

        //成型された式の逆ポーランド記法表示の文字列を作る

        private void RPN()
        {

            // All lists are fields that still hold the previous run, so they are cleared first;
            // ExpList and ExpIndex grow together, one entry each per postfix token.
            ExpIndex.Clear();
            ExpList.Clear();
            Number.Clear();
            Operator.Clear();
            Temp.Clear();

            //記号の前後にスペースを挿入する（例：1*4^2+3 ⇒ 1 * 4 ^ 2 + 3）

            Expression = Expression.Replace("(", " ( ");
            Expression = Expression.Replace(")", " ) ");
            Expression = Expression.Replace("･", " ･ ");
            Expression = Expression.Replace("!", " ! ");
            Expression = Expression.Replace("per", " per ");
            Expression = Expression.Replace("com", " com ");
            Expression = Expression.Replace("^", " ^ ");
            Expression = Expression.Replace("root", " root ");
            Expression = Expression.Replace("ln", " ln ");
            Expression = Expression.Replace("log", " log ");
            // The inverse functions are renamed to "asn", "acs" and "atn" before "sin", "cos" and
            // "tan" are padded, so those later replacements cannot split them; priority and calc
            // use these short names.
            Expression = Expression.Replace("asin", " asn ");
            Expression = Expression.Replace("acos", " acs ");
            Expression = Expression.Replace("atan", " atn ");
            Expression = Expression.Replace("sin", " sin ");
            Expression = Expression.Replace("cos", " cos ");
            Expression = Expression.Replace("tan", " tan ");
            Expression = Expression.Replace("*", " * ");
            Expression = Expression.Replace("/", " / ");
            Expression = Expression.Replace("%", " % ");
            Expression = Expression.Replace("∓", " ∓ ");
            Expression = Expression.Replace("+", " + ");
            // Signs were already turned into "∓", so a "-" reaching this point is treated as
            // subtraction.
            Expression = Expression.Replace("-", " - ");
            Expression = Expression.Replace("  ", " ");                                                                   // 括弧の前にある空白をさらに挿入されてしまうので削除してあげる

            //整形された文字列をスペースで区切って配列に代入する
            string[] Array = Expression.Split(' ');

            //逆ポーランド記法の変換処理

            for (int i = 0; i < Array.Length; i++)
            {
                // Split(' ') gives an empty entry for each extra space and for the ends, since one
                // Replace of double spaces does not collapse every run; those entries are skipped.
                if (Array[i] != "")
                {
                    // A token counts as a number when Double.TryParse accepts it, such as "3.14"
                    // or ".5"; its value goes into Number and the pair 0 and its index into
                    // ExpList and ExpIndex.
                    if (isNumber(Array[i]))
                    {
                        Number.Add(double.Parse(Array[i]));
                        ExpList.Add(0);
                        ExpIndex.Add(Number.Count - 1);

                    }
                    else if (Array[i] == ")")
                    {
                        // A ")" moves operators from Temp to the output, top first, until the
                        // matching "(" turns up; that "(" is removed and dropped. If no "(" is
                        // left, Temp is simply emptied onto the output.
                        for (int k = Temp.Count - 1; k >= 0; k--)
                        {
                            string c = Temp[k];
                            Temp.RemoveAt(k);
                            if (c == "(")
                            {
                                break;
                            }
                            Operator.Add(c);
                            ExpList.Add(1);
                            ExpIndex.Add(Operator.Count - 1);
                        }
                    }
                    else if (Array[i] == "(")
                    {
                        Temp.Add(Array[i]);
                    }
                    else
                    {
                        if (Temp.Count != 0)
                        {
                            // Keeps popping while the incoming operator is not strictly higher, so
                            // equal priorities pop, which makes "+", "-", "*", "/" and "%"
                            // left-associative. For "2-3+4" the "-" is popped before "+" is
                            // pushed, giving 2 3 - 4 +. A "(" on top has priority 0, so nothing is
                            // popped past it. A "∓" has no left operand, so it pops nothing.
                            while (Temp.Count != 0 && Array[i] != "∓" && !major(Array[i], Temp[Temp.Count - 1]))
                            {
                                Operator.Add(Temp[Temp.Count - 1]);
                                ExpList.Add(1);
                                ExpIndex.Add(Operator.Count - 1);
                                Temp.RemoveAt(Temp.Count - 1);
                            }
                        }
                        // Every operator, function and "∓" is pushed after the pops, so it waits
                        // until an operator of lower or equal priority, a ")" or the end of input
                        // releases it.
                        Temp.Add(Array[i]);
                    }
                }
            }
            // Whatever is left on Temp goes out top first; an unmatched "(" is emitted too and
            // reaches the default branch of calc.
            for (int k = Temp.Count - 1; k >= 0; k--)
            {
                Operator.Add(Temp[k]);
                ExpList.Add(1);
                ExpIndex.Add(Operator.Count - 1);
                Temp.RemoveAt(k);
            }
        }

        //変換された逆ポーランド記法の計算を行う

        private void calc()
        {

            Result.Clear();                                                                                               //Result要素をリセット（計算結果が入っていることもある）

            // Walks the postfix tokens with Result as a stack: numbers are pushed, unary operators
            // replace the top, binary ones combine the top two into the lower slot and pop the
            // top. Any operation with too few operands or an operand outside its domain clears
            // Result and returns, which the click handler shows as "Error".
            for (int j = 0; j < ExpList.Count; j++)
            {
                if (ExpList[j] == 0)
                {
                    Result.Add(Number[ExpIndex[j]]);
                }
                else
                {
                    string str = Operator[ExpIndex[j]];

                    switch (str)
                    {
                        // The dot product is an ordinary multiplication; it differs from "*" only
                        // in its priority.
                        case "･":
                            if (Result.Count >= 2)
                            {
                                Result[Result.Count - 2] = Result[Result.Count - 2] * Result[Result.Count - 1];
                                Result.RemoveAt(Result.Count - 1);
                            }
                            else
                            {
                                Result.Clear();
                                return;
                            }
                            break;

                        case "!":
                            // Factorial accepts only non-negative whole numbers (value % 1 == 0);
                            // 5! multiplies 1 through 5 to 120, and 0! skips the loop and gives 1.
                            // Products beyond the double range become positive infinity rather
                            // than an error.
                            if (Result.Count >= 1 && Result[Result.Count - 1] >= 0 && Result[Result.Count - 1] % 1 == 0)
                            {
                                double x = 1;
                                for (int i = 1; i <= Result[Result.Count - 1]; i++)                                       //階乗計算
                                {
                                    x *= i;
                                }
                                Result[Result.Count - 1] = x;
                            }
                            else
                            {
                                Result.Clear();
                                return;
                            }
                            break;

                        case "per":
                            // The top entry is r and the one below is n, both whole and
                            // non-negative with r <= n; x = n(n-1)…(n-r+1), so 5 per 2 = 5 * 4 =
                            // 20, which replaces n while r is popped.
                            if (Result.Count >= 2 && Result[Result.Count - 1] >= 0 && Result[Result.Count - 1] % 1 == 0 && Result[Result.Count - 2] >= 0 && Result[Result.Count - 2] % 1 == 0 && Result[Result.Count - 1] <= Result[Result.Count - 2])
                            {
                                double x = 1; 
                                for (int i = 0; i < Result[Result.Count - 1]; i++)                                        //順列
                                {
                                    x *= Result[Result.Count - 2] - i;
                                }
                                Result[Result.Count - 2] = x;
                                Result.RemoveAt(Result.Count - 1);
                            }
                            else
                            {
                                Result.Clear();
                                return;
                            }
                            break;

                        case "com":
                            if (Result.Count >= 2 && Result[Result.Count - 1] >= 0 && Result[Result.Count - 1] % 1 == 0 && Result[Result.Count - 2] >= 0 && Result[Result.Count - 2] % 1 == 0 && Result[Result.Count - 1] <= Result[Result.Count - 2])
                            {
                                double x = 1;
                                // The same falling product is then divided by 1 through r, that is
                                // by r!, so 5 com 2 = 20 / 2 = 10.
                                for (int i = 0; i < Result[Result.Count - 1]; i++)                                       //組み合わせ
                                {
                                    x *= Result[Result.Count - 2] - i;
                                }
                                for (int i = 1; i <= Result[Result.Count - 1]; i++)                                       //階乗計算
                                {
                                    x /= i;
                                }
                                Result[Result.Count - 2] = x;
                                Result.RemoveAt(Result.Count - 1);
                            }
                            else
                            {
                                Result.Clear();
                                return;
                            }
                            break;

                        case "^":
                            if (Result.Count >= 2)
                            {
                                // Math.Pow takes the lower entry as base and the top as exponent,
                                // the order RPN wrote them in: "((2)^∓3)" leaves 2 and -3, giving
                                // 0.125.
                                Result[Result.Count - 2] = Math.Pow(Result[Result.Count - 2], Result[Result.Count - 1]);
                                Result.RemoveAt(Result.Count - 1);
                            }
                            else
                            {
                                Result.Clear();
                                return;
                            }
                            break;

                        case "root":
                            // Only the square root checks its domain here; ln and log below pass
                            // any value to Math.Log and Math.Log10, which return NaN for a
                            // negative input and negative infinity for zero, and these reach the
                            // result box as ordinary values.
                            if (Result.Count >= 1 && Result[Result.Count - 1] >= 0)
                            {
                                Result[Result.Count - 1] = Math.Sqrt(Result[Result.Count - 1]);
                            }
                            else
                            {
                                Result.Clear();
                                return;
                            }
                            break;

                        case "ln":
                            if (Result.Count >= 1)
                            {
                                Result[Result.Count - 1] = Math.Log(Result[Result.Count - 1]);
                            }
                            else
                            {
                                Result.Clear();
                                return;
                            }
                            break;

                        case "log":
                            if (Result.Count >= 1)
                            {
                                Result[Result.Count - 1] = Math.Log10(Result[Result.Count - 1]);
                            }
                            else
                            {
                                Result.Clear();
                                return;
                            }
                            break;

                        case "sin":
                            if (Result.Count >= 1)
                            {
                                // In Deg mode the argument is converted from degrees to radians
                                // first: 30 becomes 30 * π / 180 ≈ 0.5236, giving about 0.5. The
                                // radio button is read at evaluation time, so pressing the button
                                // again after switching recomputes the same text in the other
                                // unit.
                                if (radioButtonDeg.Checked)
                                {
                                    Result[Result.Count - 1] = Math.Sin(Result[Result.Count - 1]* Math.PI / 180);
                                }
                                else
                                {
                                    Result[Result.Count - 1] = Math.Sin(Result[Result.Count - 1]);
                                }
                            }
                            else
                            {
                                Result.Clear();
                                return;
                            }
                            break;

                        case "cos":
                            if (Result.Count >= 1)
                            {
                                if (radioButtonDeg.Checked)
                                {
                                    Result[Result.Count - 1] = Math.Cos(Result[Result.Count - 1] * Math.PI / 180);
                                }
                                else
                                {
                                    Result[Result.Count - 1] = Math.Cos(Result[Result.Count - 1]);
                                }
                            }
                            else
                            {
                                Result.Clear();
                                return;
                            }
                            break;

                        case "tan":
                            if (Result.Count >= 1)
                            {
                                if (radioButtonDeg.Checked)
                                {
                                    Result[Result.Count - 1] = Math.Tan(Result[Result.Count - 1] * Math.PI / 180);
                                }
                                else
                                {
                                    Result[Result.Count - 1] = Math.Tan(Result[Result.Count - 1]);
                                }
                            }
                            else
                            {
                                Result.Clear();
                                return;
                            }
                            break;

                        case "asn":
                            if (Result.Count >= 1)
                            {
                                if (radioButtonDeg.Checked)
                                {
                                    // The inverse functions convert the other way: Math.Asin
                                    // returns radians, which Deg mode multiplies by 180 / π, so
                                    // asin 0.5 gives about 30. An argument outside [-1, 1] makes
                                    // Math.Asin return NaN, which is kept as the result.
                                    Result[Result.Count - 1] = Math.Asin(Result[Result.Count - 1]) * 180 / Math.PI;
                                }
                                else
                                {
                                    Result[Result.Count - 1] = Math.Asin(Result[Result.Count - 1]);
                                }
                            }
                            else
                            {
                                Result.Clear();
                                return;
                            }
                            break;

                        case "acs":
                            if (Result.Count >= 1)
                            {
                                if (radioButtonDeg.Checked)
                                {
                                    Result[Result.Count - 1] = Math.Acos(Result[Result.Count - 1]) * 180 / Math.PI;
                                }
                                else
                                {
                                    Result[Result.Count - 1] = Math.Acos(Result[Result.Count - 1]);
                                }
                            }
                            else
                            {
                                Result.Clear();
                                return;
                            }
                            break;

                        case "atn":
                            if (Result.Count >= 1)
                            {
                                if (radioButtonDeg.Checked)
                                {
                                    Result[Result.Count - 1] = Math.Atan(Result[Result.Count - 1]) * 180 / Math.PI;
                                }
                                else
                                {
                                    Result[Result.Count - 1] = Math.Atan(Result[Result.Count - 1]);
                                }
                            }
                            else
                            {
                                Result.Clear();
                                return;
                            }
                            break;

                        case "*":
                            if (Result.Count >= 2)
                            {
                                Result[Result.Count - 2] = Result[Result.Count - 2] * Result[Result.Count - 1];
                                Result.RemoveAt(Result.Count - 1);
                            }
                            else
                            {
                                Result.Clear();
                                return;
                            }
                            break;

                        case "/":
                            // Division and remainder turn a zero divisor into "Error"; % on
                            // doubles keeps the sign of the dividend, so -7 % 3 gives -1.
                            if (Result.Count >= 2 && Result[Result.Count - 1] != 0)
                            {
                                Result[Result.Count - 2] = Result[Result.Count - 2] / Result[Result.Count - 1];
                                Result.RemoveAt(Result.Count - 1);
                            }
                            else
                            {
                                Result.Clear();
                                return;
                            }
                            break;

                        case "%":
                            if (Result.Count >= 2 && Result[Result.Count - 1] != 0)
                            {
                                Result[Result.Count - 2] = Result[Result.Count - 2] % Result[Result.Count - 1];
                                Result.RemoveAt(Result.Count - 1);
                            }
                            else
                            {
                                Result.Clear();
                                return;
                            }
                            break;

                        case "∓":
                            if (Result.Count >= 1)
                            {
                                // "∓" is the sign marker added during shaping; it negates only the
                                // top entry and never takes a second operand.
                                Result[Result.Count - 1] = -1 * Result[Result.Count - 1];
                            }
                            else
                            {
                                Result.Clear();
                                return;
                            }
                            break;

                        case "+":
                            if (Result.Count >= 2)
                            {
                                Result[Result.Count - 2] = Result[Result.Count - 2] + Result[Result.Count - 1];
                                Result.RemoveAt(Result.Count - 1);
                            }
                            else
                            {
                                Result.Clear();
                                return;
                            }
                            break;

                        case "-":
                            if (Result.Count >= 2)
                            {
                                // Subtraction takes the lower entry minus the top, so "5-2" as 5 2
                                // - gives 3.
                                Result[Result.Count - 2] = Result[Result.Count - 2] - Result[Result.Count - 1];
                                Result.RemoveAt(Result.Count - 1);
                            }
                            else
                            {
                                Result.Clear();
                                return;
                            }
                            break;

                        default:
                            // Tokens without a case, such as an unmatched "(" or letters no
                            // shaping pass recognised, are passed over without touching Result.
                            continue;
                    }
                }
            }
        }

        private bool isNumber(string str)
        {
            // RPN uses this full-token test to pick numbers; the parsed value is dropped here and
            // the caller parses the token again with double.Parse.
            double x;
            if (Double.TryParse(str, out x))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private bool isNumberChar(string s)
        {
            // Only the ten digits and "." count, so "∓", "･", letters and brackets are all
            // non-digits, and that is where every shaping scan ends an operand.
            switch (s)
            {
                case ".":
                case "0":
                case "1":
                case "2":
                case "3":
                case "4":
                case "5":
                case "6":
                case "7":
                case "8":
                case "9":
                    return true;
                default:
                    return false;
            }
        }

        private bool major(string a, string b)
        {
            //aのほうがbより優先順位が高い時にtrueを返す
            if (priority(a) > priority(b))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private bool minor(string a, string b)
        {
            //aのほうがbより優先順位が低い時にtrueを返す
            if (priority(a) < priority(b))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private int priority(string str)
        {
            // Higher numbers bind tighter: "･" 60, "!", "per" and "com" 50, "^" 40, "∓" and the
            // functions 30, "*", "/" and "%" 20, "+" and "-" 10. Anything else, including "(",
            // stays 0, which is what stops the popping loop in RPN at an open bracket.
            int n = 0;
            switch (str)
            {
                case "･":
                    n = 60;
                    break;
                case "!":
                case "per":
                case "com":
                    n = 50;
                    break;
                case "^":
                    n = 40;
                    break;
                case "∓":
                case "root":
                case "ln":
                case "log":
                case "sin":
                case "cos":
                case "tan":
                case "asn":
                case "acs":
                case "atn":
                    n = 30;
                    break;
                case "*":
                case "/":
                case "%":
                    n = 20;
                    break;
                case "+":
                case "-":
                    n = 10;
                    break;
            }
            return n;
        }
    }
}
