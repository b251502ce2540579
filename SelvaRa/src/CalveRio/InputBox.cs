/*
 * Plain data holders: InputBoxResult carries an OK flag and Text, while InputBoxValidatingArgs
 * carries Text, Message and a Cancel flag.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel.Design;

namespace CalveRio {    
	public class InputBoxResult {
		public bool OK;
		public string Text;
		public InputBoxResult() {
		}
	}

	public class InputBoxValidatingArgs : EventArgs {
		public string Text;
		public string Message;
		public bool Cancel;

		public InputBoxValidatingArgs() {
		}
	}
}
