/*
 * Drives Form1 the way a user would: each check writes an expression into the input box, clicks
 * the execute button and reads the result box, sometimes also reading the RPN box or switching
 * angle units. A form is either reused across several steps, so state such as the angle unit
 * carries over, or opened fresh for a single expression and then disposed.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace MyCalc.Tests
{
    //利用者と同じようにForm1を操作するテスト

    public class Form1Tests
    {
        private static T Find<T>(Form form, string name) where T : Control
        {
            // Searches nested controls too and takes the first match, so a renamed control fails
            // here with an index exception, and a control of another type fails at the cast.
            return (T)form.Controls.Find(name, true)[0];
        }

        //Monoは表示中のフォームしかクリックしないので、先に表示する

        private static Form1 Open()
        {
            Form1 form = new Form1();
            form.Show();
            return form;
        }

        /// <summary>
        /// Leaves the form open, so the RPN box and the radio buttons can still be read or changed
        /// afterwards.
        /// </summary>
        private static string Execute(Form1 form, string expression)
        {
            Find<TextBox>(form, "textBoxExpression").Text = expression;
            Find<Button>(form, "buttonExecute").PerformClick();
            return Find<TextBox>(form, "textBoxResult").Text;
        }

        /// <summary>
        /// Each call builds a new form, so every theory case starts with default settings such as
        /// Deg.
        /// </summary>
        private static string Execute(string expression)
        {
            using (Form1 form = Open())
            {
                return Execute(form, expression);
            }
        }

        [Fact]
        public void 計算は結果と成型した式とRPNを表示する()
        {
            using (Form1 form = Open())
            {
                Assert.Equal("7", Execute(form, "1+2*3"));
                // The RPN line ends each token with a space, including the last one.
                Assert.Equal("成型：1 + 2 * 3" + Environment.NewLine + "RPN：1 2 3 * + ", Find<TextBox>(form, "textBoxRPN").Text);
                //演算子が二つ続けて取り出される式
                Assert.Equal("-1", Execute(form, "1-2*3+4"));
                // 1-2*3+4 is 1-6+4, which gives -1.
                Assert.EndsWith("RPN：1 2 3 * - 4 + ", Find<TextBox>(form, "textBoxRPN").Text);
                //演算子の直後のマイナスは「∓」になり、次の値だけを負にする
                Assert.Equal("-6", Execute(form, "2*-3"));
                //累乗の直後のマイナスは指数に付く
                Assert.Equal("0.5", Execute(form, "2^-1"));
            }
        }

        [Fact]
        public void DegとRadで角度の単位が変わる()
        {
            using (Form1 form = Open())
            {
                Assert.True(Find<RadioButton>(form, "radioButtonDeg").Checked);
                Assert.Equal("0.5", Execute(form, "sin30"));
                Find<RadioButton>(form, "radioButtonRad").PerformClick();
                // asin1 in radians is π/2; this only works because the Rad click above changed the
                // unit on this same form.
                Assert.Equal("1.5707963267949", Execute(form, "asin1"));
            }
        }

        [Fact]
        public void クリアは三つのテキストボックスを空にする()
        {
            using (Form1 form = Open())
            {
                Execute(form, "1+2");
                Find<Button>(form, "buttonClear").PerformClick();
                Assert.Equal("", Find<TextBox>(form, "textBoxExpression").Text);
                Assert.Equal("", Find<TextBox>(form, "textBoxRPN").Text);
                Assert.Equal("", Find<TextBox>(form, "textBoxResult").Text);
            }
        }

        [Fact]
        public void 終了はウィンドウを閉じる()
        {
            Form1 form = Open();
            Find<Button>(form, "buttonExit").PerformClick();
            // No using block here, because the Exit click is expected to dispose the form itself.
            Assert.True(form.IsDisposed);
        }

        [Theory]
        [InlineData("2^3^2", "512")]
        [InlineData("5!", "120")]
        [InlineData("5per2", "20")]
        [InlineData("5com2", "10")]
        public void 演算子(string expression, string result)
        {
            Assert.Equal(result, Execute(expression));
        }

        [Theory]
        [InlineData("tan45", "1")]
        [InlineData("root16", "4")]
        [InlineData("log1000", "3")]
        [InlineData("ln e", "1")]
        public void 関数(string expression, string result)
        {
            Assert.Equal(result, Execute(expression));
        }

        [Theory]
        [InlineData("2pi", "6.28318530717958")]
        [InlineData("2e", "5.4365636569181")]
        public void 定数(string expression, string result)
        {
            Assert.Equal(result, Execute(expression));
        }

        [Theory]
        [InlineData("２＋３", "5")]
        [InlineData("SIN 30", "0.5")]
        public void 文字列整理(string expression, string result)
        {
            Assert.Equal(result, Execute(expression));
        }

        [Theory]
        [InlineData("", "上のテキストボックスに式を入力してください。")]
        [InlineData("1/0", "Error")]
        [InlineData("2.5!", "Error")]
        [InlineData("3!2", "Error")]
        public void エラー(string expression, string result)
        {
            Assert.Equal(result, Execute(expression));
        }
    }
}
