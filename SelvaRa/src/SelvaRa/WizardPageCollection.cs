/*
 * Typed list of WizardPage items built on CollectionBase, tied to an owning Wizard through
 * SetParent.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace SelvaRa
{
    /// <summary>
    /// Collection of the pages of a wizard.
    /// </summary>
    public class WizardPageCollection : CollectionBase
    {
        private Wizard m_wizard;

        public WizardPageCollection()
        {
        }

        public WizardPage this[int index]
        {
            get
            {
                // Out-of-range reads return null instead of throwing. The setter has no such
                // check.
                if(index < 0 || index >= List.Count)
                {
                    return null;
                }
                return List[index] as WizardPage;
            }
            set{ List[index] = value;}
        }

        public int Add(WizardPage page)
        {
            List.Add(page);
            // For a page already in the list, this returns its first position, not the new one.
            return List.IndexOf(page);
        }

        public void AddRange(WizardPage[] wizardPages)
        {
            foreach(WizardPage page in wizardPages)
            {
                Add(page);
            }
        }

        public bool Contains(WizardPage page)
        {
            return List.Contains(page);
        }

        public void CopyTo(WizardPage[] array, int index)
        {
        }

        public int IndexOf(WizardPage value)
        {
            return List.IndexOf(value);
        }

        public void Insert(int index, WizardPage value)
        {
        }

        public void Remove(WizardPage page)
        {
            // Requires SetParent to have run, since the page is also removed from the owning
            // Wizard's controls.
            Parent.Controls.Remove(page);
            List.Remove(page);
        }

        internal void SetParent(Wizard wizard)
        {
            m_wizard = wizard;
        }

        public Wizard Parent
        {
            get{ return m_wizard;}
        }
    }
}
