using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SelvaRa.Tests
{
    public class WizardTests
    {
        private static void Click(Control root, string text)
        {
            root.Controls.OfType<Control>().SelectMany(c => c.Controls.OfType<Button>())
                .First(b => b.Text == text).PerformClick();
        }

        [Fact]
        public void NextAndBackMoveBetweenPagesAndChangingMayRedirect()
        {
            using (Form form = new Form())
            {
                Wizard wizard = new Wizard();
                WizardPage first = new WizardPage(), second = new WizardPage(), third = new WizardPage();
                wizard.WizardPages.AddRange(new WizardPage[] { first, second, third });
                form.Controls.Add(wizard);
                form.Show();
                List<string> changes = new List<string>();
                wizard.WizardPageChanged += (pre, type) => changes.Add(type + ":" + wizard.SelectedPageIndex);
                Assert.Same(first, wizard.SelectedPage);

                Click(wizard, "Next >");
                Assert.Same(second, wizard.SelectedPage);
                Assert.True(second.Visible);
                Assert.False(first.Visible);

                wizard.WizardPageChanging += delegate(WizardPage pre, ref WizardPage next, Wizard.NavigationType type)
                {
                    if (type == Wizard.NavigationType.Back)
                    {
                        next = third;
                    }
                };
                Click(wizard, "< Back");
                Assert.Same(third, wizard.SelectedPage);
                Assert.Equal(new[] { "Next:1", "Back:2" }, changes);

                bool finished = false;
                wizard.FinishButtonClick += delegate { finished = true; };
                third.FinishButtonEnabled = true;
                wizard.UpdateData();
                Click(wizard, "Finish");
                Assert.True(finished);
            }
        }
    }
}
