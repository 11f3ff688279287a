/*
 * Holds a string-keyed map of string dictionaries, created empty.
 */
using System.Collections.Generic;

	public class DataPayments {

	public DataPayments() {
		payments = new Dictionary<string, Dictionary<string,string>> ();
	}	

	public Dictionary<string, Dictionary<string,string>> payments;

}
