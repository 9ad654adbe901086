/*
 * Holds one browsing-history entry as four public strings.
 */
using System.Windows.Forms;


namespace aIE
{
	public class historyClass 
	{
        public string Url;
        public string Domain;
        public string Date;
        public string Title;
        
        /// <summary>
        /// Parameters come in the order url, title, domain, date, which differs from the field
        /// order.
        /// </summary>
        public historyClass(
            string _Url, 
            string _Title,
            string _Domain,
            string _Date
            )
		{
            Url = _Url;
            Title = _Title;
            Domain = _Domain;
            Date = _Date;
		}
	}
}
