/*
 * Delegate type for handlers that receive a sender and CanCommandBeDeletedArgs.
 */
using telvato.marshal;

namespace telvato
{
	public delegate void CanCommandBeDeletedDelegate(object sender, CanCommandBeDeletedArgs e);
}
