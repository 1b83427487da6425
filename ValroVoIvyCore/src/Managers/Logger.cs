/*
 * Provides one shared log4net logger and configures log4net from log4net.xml in the current
 * working directory on the first read of GetLogger.
 */
using System;
using System.IO;
using log4net;

namespace ValroVo.IvyCore.Managers
{
    public static class Logger
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Logger));
        private const string FILE_CONFIG_NAME = "log4net.xml";
        private const string FILE_CONFIG_FOLDER = "logging";

        private static bool isInit = false;

        

        public static ILog GetLogger
        {
            get
            {
                // The flag is set after configuration, so later reads return the same logger
                // without configuring it again.
                if (!isInit)
                {
                    InitLogger();
                    isInit = true;
                    
                }
                return log;
            }
        }


        public static void InitLogger()
        {
			string configLog4NetPath = System.IO.Path.Combine(Environment.CurrentDirectory, FILE_CONFIG_NAME);
			log4net.Config.XmlConfigurator.Configure(new FileInfo(configLog4NetPath));
		}
    }
}
