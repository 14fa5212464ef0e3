using System;
using System.IO;

namespace EvleVo.KMS.Clients.Business
{
	///<summary>
	///EzLogger 日志系统，一般调用EZLogger对象的某个成员函数来输出日志
	///注意在要程序结束的时候，必须调用Stop成员函数来停止日志输出，不然程序关闭的时候会出错。
	///</summary>
	public class EZLogger
	{
		// Enums
		///<summary>
		///日志等级
		///</summary>
		public enum Level : int
		{
			/// <summary>
			/// Debug级别日志
			/// </summary>
			Debug   = 0x0001, 
			/// <summary>
			/// Info级别日志
			/// </summary>
			Info    = 0x0002, 
			/// <summary>
			/// Success级别日志
			/// </summary>
			Success = 0x0004, 
			/// <summary>
			/// Warning级别日志
			/// </summary>
			Warning = 0x0008, 
			/// <summary>
			/// Error级别日志
			/// </summary>
			Error   = 0x0010, 
			/// <summary>
			/// Fatal级别日志
			/// </summary>
			Fatal   = 0x0020, 
			/// <summary>
			/// 全部级别日志
			/// </summary>
			All	  = 0xffff
		}

		///<summary>
		///状态
		///</summary>
		public enum State : int
		{
			/// <summary>
			/// 停止状态
			/// </summary>
			Stopped,    
			/// <summary>
			/// 运行状态
			/// </summary>
			Running,    
			/// <summary>
			/// 暂停运行状态
			/// </summary>
			Paused      
		}
		
		// Member Data
		private string _logFilename;
		/// <summary>
		/// Open only while Running or Paused. It is null when Stopped.
		/// </summary>
		private StreamWriter _logFile;
		private bool _bAppend = true;
		private State _state = State.Stopped;
		/// <summary>
		/// The default mask is 0x38 (Warning|Error|Fatal), so Debug, Info and Success are dropped
		/// unless the levels are widened.
		/// </summary>
		private uint _levels = (uint)(Level.Warning | Level.Error | Level.Fatal);
		/// <summary>
		/// The counters are raised before the state and level checks, so they count calls, not
		/// lines written. They are updated outside the lock.
		/// </summary>
		private uint _debugMsgs = 0;
		private uint _infoMsgs = 0;
		private uint _successMsgs = 0;
		private uint _warningMsgs = 0;
		private uint _errorMsgs = 0;
		private uint _fatalMsgs = 0;
		
		// Constructor/Destructor
		///<summary>
		///构造函数
		///</summary>
		///<param name="logFilename">日志文件名</param>
		///<param name="bAppend">是否追加日志</param>
		public EZLogger(string logFilename, bool bAppend)
		{
			_logFilename = logFilename;
			_bAppend = bAppend;
		}

		///<summary>
		///构造函数
		///</summary>
		///<param name="logFilename">日志文件名</param>
		///<param name="bAppend">是否追加日志</param>
		///<param name="logLevels">日志等级</param>
		public EZLogger(string logFilename, bool bAppend, Level logLevels)
		{
			_logFilename = logFilename;
			_bAppend = bAppend;
			_levels = (uint)logLevels;
		}

		///<summary>
		///构造函数
		///</summary>
		///<param name="logFilename">日志文件名</param>
		///<param name="bAppend">是否追加日志</param>
		///<param name="logLevels">日志等级</param>
		public EZLogger(string logFilename, bool bAppend, uint logLevels)
		{
			_logFilename = logFilename;
			_bAppend = bAppend;
			_levels = logLevels;
		}

		///<summary>
		///私有构造函数
		///</summary>
		private EZLogger()
		{
			
		}

		//属性
		///<summary>
		///获取或者设置可用日志级别
		///</summary>
		public uint Levels
		{
			get { return _levels; }
			set { _levels = value; }
		}

		///<summary>
		///获取日志状态
		///</summary>
		public State LoggerState
		{
			get { return _state; }
		}

		//事件处理
		///<summary>
		///开始记录日志
		///</summary>
		///<returns>代表是否成功开始</returns>
		public bool Start()
		{
			lock (this)
			{
				// Start works only from Stopped. Calling it while Running or Paused returns false
				// and leaves the open file alone.
				if (State.Stopped != LoggerState) return false;
				if (string.IsNullOrEmpty(_logFilename)) return false;
				// A missing file does not make File.Delete throw. Deleting here makes the
				// existence check below always create a fresh file.
				if (!_bAppend)
				{
					try
					{
						File.Delete(_logFilename);
					}
					catch (Exception) { return false; }
				}
				if (!File.Exists(_logFilename))
				{
					try
					{
						_logFile = File.CreateText(_logFilename);
					}
					catch (Exception)
					{
						_logFile = null;
						return false;
					}
				}
				else
				{
					try
					{
						_logFile = File.AppendText(_logFilename);
					}
					catch (Exception)
					{
						_logFile = null;
						return false;
					}
				}
				// Each line is flushed as it is written, so lines logged before an abnormal exit
				// are kept.
				_logFile.AutoFlush = true;
				_state = State.Running;
				return true;
			}
		}

		///<summary>
		///暂不记录日志
		///</summary>
		///<returns>代表是否暂停记录日志成功</returns>
		public bool Pause()
		{
			lock (this)
			{
				if (State.Running != LoggerState) return false;
				_state = State.Paused;
				return true;
			}
		}

		///<summary>
		///恢复记录日志
		///</summary>
		///<returns>代表是否恢复记录日志成功</returns>
		public bool Resume()
		{
			lock (this)
			{
				if (State.Paused != LoggerState) return false;
				_state = State.Running;
				return true;
			}
		}

		/// <summary>
		/// 完全停止日志记录,程序关闭前必须调用
		/// </summary>
		/// <returns>代表成功停止</returns>
		public bool Stop()
		{
			lock(this)
			{
				// A Paused logger cannot be stopped and keeps its file open. It must be resumed
				// first.
				if (State.Running != LoggerState) return false;
				try
				{
					_logFile.Close();
					_logFile = null;
				}
				catch (Exception) { return false; }
				_state = State.Stopped;
				return true;
			}
		}

		///<summary>
		///写入Debug类型日志
		///</summary>
		///<param name="msg">日志信息</param>
		///<returns>代表日志写入成功</returns>
		public bool Debug(string msg)
		{
			_debugMsgs++;
			return WriteLogMsg(Level.Debug, msg);
		}

		///<summary>
		///写入Info类型日志
		///</summary>
		///<param name="msg">日志信息</param>
		///<returns>代表日志写入成功</returns>
		public bool Info(string msg)
		{
			_infoMsgs++;
			return WriteLogMsg(Level.Info, msg);
		}

		///<summary>
		///写入Success类型日志
		///</summary>
		///<param name="msg">日志信息</param>
		///<returns>代表日志写入成功</returns>
		public bool Success(string msg)
		{
			_successMsgs++;
			return WriteLogMsg(Level.Success, msg);
		}

		///<summary>
		///写入Warning类型日志
		///</summary>
		///<param name="msg">日志信息</param>
		///<returns>代表日志写入成功</returns>
		public bool Warning(string msg)
		{
			_warningMsgs++;
			return WriteLogMsg(Level.Warning, msg);
		}

		///<summary>
		///写入Error类型日志
		///</summary>
		///<param name="msg">日志信息</param>
		///<returns>代表日志写入成功</returns>
		public bool Error(string msg)
		{
			_errorMsgs++;
			return WriteLogMsg(Level.Error, msg);
		}

		///<summary>
		///写入Error类型日志
		///</summary>
		///<param name="exp">异常信息对象</param>
		///<returns>代表日志写入成功</returns>
		public bool Error(Exception exp)
		{
			// exp must not be null. The message and the stack trace go out as one Error entry.
			return Error(exp.Message + Environment.NewLine + exp.StackTrace);
		}

		///<summary>
		///写入Fatal类型日志
		///</summary>
		///<param name="msg">日志信息</param>
		///<returns>代表日志写入成功</returns>
		public bool Fatal(string msg)
		{
			_fatalMsgs++;
			return WriteLogMsg(Level.Fatal, msg);
		}

		//公共方法
		public uint GetMessageCount(uint levelMask)
		{
			// Sums the counters whose bit is set. Mask 0x18 (Warning|Error) returns warning plus
			// error calls, and All (0xffff) returns every counter.
			uint result = 0;
			if ((levelMask & (uint)Level.Debug) != 0)
				result += _debugMsgs;
			if ((levelMask & (uint)Level.Info) != 0)
				result += _infoMsgs;
			if ((levelMask & (uint)Level.Success) != 0)
				result += _successMsgs;
			if ((levelMask & (uint)Level.Warning) != 0)
				result += _warningMsgs;
			if ((levelMask & (uint)Level.Error) != 0)
				result += _errorMsgs;
			if ((levelMask & (uint)Level.Fatal) != 0)
				result += _fatalMsgs;
			return result;
		}

		///<summary>
		///向日志文件追加新的日志
		///</summary>
		///<param name="level">日志等级</param>
		///<param name="msg">日志信息</param>
		///<returns>表示日志是否成功记录</returns>
		private bool WriteLogMsg(Level level, string msg)
		{
			lock (this)
			{
				// Stopped reports failure. Paused and filtered-out levels report success without
				// writing anything.
				if (State.Stopped == LoggerState) return false;
				if (State.Paused == LoggerState) return true;
				// Every bit of level must be enabled in _levels.
				if ((_levels & (uint)level) != (uint)level) return true;
				DateTime now = DateTime.Now;
				// Uses the current culture's short date and long time, then one letter for the
				// level. The six levels all start with different letters, for example "W" for
				// Warning.
				string logmsg = string.Format("{0} {1}  {2}: {3}",
											now.ToShortDateString(),
											now.ToLongTimeString(),
											level.ToString().Substring(0, 1),
											msg);
				_logFile.WriteLine(logmsg);
				return true;
			}
		}

        public static EZLogger CreateInstance()
        {
            // The log lives in a EvleVo subfolder of the user's Personal folder. If that folder
            // is missing, CreateText throws, and Start catches it and returns false.
            string fileName = System.IO.Path.Combine(
                            System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal),
                            @"EvleVo\ClientLog.txt");
            EZLogger logger = new EZLogger(fileName, true);
            // The Start result is ignored. If it failed, the returned logger stays Stopped and
            // every write returns false.
            logger.Start();

            return logger;
        }    
	}
}
