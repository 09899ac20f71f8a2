/*
 * Base class for driver exceptions. Each subclass passes a fixed integer to it, and getErrorNumber
 * returns that integer.
 */
using System;
namespace fr.lanbelio.driver.exception
{
	public class DriverGenericException : System.Exception
	{
		private int mErrorNumber;

		public DriverGenericException(int errorNumber)
		{
			mErrorNumber = errorNumber;
		}

		public int getErrorNumber()
		{
			return mErrorNumber;
		}
	}
}
