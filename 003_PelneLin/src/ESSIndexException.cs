/*
 * An exception with no message of its own, carrying one public flag, _userInformed, that stays
 * false until set.
 */
using System;

using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;
using log4net;
using log4net.Appender;
using Microsoft.VisualStudio.Shell;

namespace PelneLin
{
    public class ESSIndexException : Exception
    {
        public bool _userInformed = false;

        public ESSIndexException()
        {

        }
    }
}
