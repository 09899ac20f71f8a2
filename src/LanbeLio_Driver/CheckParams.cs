/*
 * Two strings passed with TransactionParams to processCheckTransaction: the check track and an
 * rlmcCode.
 */
using System;
namespace fr.lanbelio.driver
{
	public class CheckParams
	{
		public String checkTrack;
		public String rlmcCode;
	}
}
