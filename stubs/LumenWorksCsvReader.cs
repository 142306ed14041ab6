// Stand-in for LumenWorks.Framework.IO.Csv.CsvReader (LumenWorksCsvReader), which no registry here
// serves: a real CSV reader with only the members the program calls. Fields are separated by
// commas; a field in double quotes may hold commas, line breaks and doubled quotes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LumenWorks.Framework.IO.Csv
{
	public enum MissingFieldAction
	{
		ParseError,
		ReplaceByEmpty
	}

	public class CsvReader : IDisposable
	{
		private readonly TextReader _reader;
		private readonly bool _hasHeaders;
		private string[] _headers;
		private List<string> _fields;
		private string _rawData = "";
		private int _fieldCount = -1;

		public CsvReader(TextReader pReader, bool pHasHeaders)
		{
			_reader = pReader;
			_hasHeaders = pHasHeaders;
		}

		public MissingFieldAction MissingFieldAction { get; set; } = MissingFieldAction.ParseError;

		public bool SkipEmptyLines { get; set; }

		/// <summary>
		/// Index of the current record, the header row not counted; -1 before the first.
		/// </summary>
		public long CurrentRecordIndex { get; private set; } = -1;

		public string[] GetFieldHeaders()
		{
			ReadHeaders();
			return _headers ?? new string[0];
		}

		public bool ReadNextRecord()
		{
			ReadHeaders();
			while (true)
			{
				_fields = ReadRecord();
				if (_fields == null)
				{
					return false;
				}
				if (SkipEmptyLines && _rawData.Length == 0)
				{
					continue;
				}
				if (_fieldCount < 0)
				{
					_fieldCount = _fields.Count;
				}
				CurrentRecordIndex++;
				return true;
			}
		}

		/// <summary>
		/// A field that the record is too short to hold is "" under ReplaceByEmpty, else an error.
		/// </summary>
		public string this[int pField]
		{
			get
			{
				if (_fields == null)
				{
					throw new InvalidOperationException("No current record.");
				}
				if (pField < 0 || pField >= Math.Max(_fieldCount, _fields.Count))
				{
					throw new ArgumentOutOfRangeException(nameof(pField));
				}
				if (pField < _fields.Count)
				{
					return _fields[pField];
				}
				if (MissingFieldAction == MissingFieldAction.ReplaceByEmpty)
				{
					return "";
				}
				throw new InvalidDataException("Record " + CurrentRecordIndex + " has no field " + pField + ": " + _rawData);
			}
		}

		/// <summary>
		/// The current record's text as it stood in the file.
		/// </summary>
		public string GetCurrentRawData()
		{
			return _rawData;
		}

		private void ReadHeaders()
		{
			if (!_hasHeaders || _headers != null)
			{
				return;
			}
			var headers = ReadRecord();
			_headers = headers == null ? new string[0] : headers.ToArray();
			_fieldCount = _headers.Length;
		}

		private List<string> ReadRecord()
		{
			var c = _reader.Read();
			if (c < 0)
			{
				return null;
			}
			var fields = new List<string>();
			var field = new StringBuilder();
			var raw = new StringBuilder();
			var inQuotes = false;
			for (; c >= 0; c = _reader.Read())
			{
				var ch = (char)c;
				if (inQuotes)
				{
					if (ch == '"' && _reader.Peek() == '"')
					{
						_reader.Read();
						raw.Append(ch);
						field.Append(ch);
					}
					else if (ch == '"')
					{
						inQuotes = false;
					}
					else
					{
						field.Append(ch);
					}
				}
				else if (ch == '"' && field.ToString().Trim().Length == 0)
				{
					field.Clear();
					inQuotes = true;
				}
				else if (ch == ',')
				{
					fields.Add(field.ToString());
					field.Clear();
				}
				else if (ch == '\r' || ch == '\n')
				{
					if (ch == '\r' && _reader.Peek() == '\n')
					{
						_reader.Read();
					}
					break;
				}
				else
				{
					field.Append(ch);
				}
				raw.Append(ch);
			}
			fields.Add(field.ToString());
			_rawData = raw.ToString();
			return fields;
		}

		public void Dispose()
		{
			_reader.Dispose();
		}
	}
}
