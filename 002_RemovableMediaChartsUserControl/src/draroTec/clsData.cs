/*
 * Holds the bindable data for a chart control. ConfigurationData carries one chart's display flag,
 * names, grid position, chart type and refresh and data-amount settings. SeriesData groups a
 * named, described collection of RemovableMediaDataClass points, and each point pairs a category
 * label with a float value. All three classes raise PropertyChanged through a private helper.
 * Points match and sort by their category text alone.
 */
using System.ComponentModel;
using System.Diagnostics;

namespace draroTec
{
	public class ConfigurationData : INotifyPropertyChanged
	{
		private bool _boolDisplay;

		public bool boolDisplay
		{
			get
			{
				return _boolDisplay;
			}
			set
			{
				if (_boolDisplay != value)
				{
					_boolDisplay = value;
					NotifyPropertyChanged("boolDisplay");
				}
			}
		}

		private string _ChartName;

		public string ChartName
		{
			get
			{
				return _ChartName;
			}
			set
			{
				// String != compares text, not references, so assigning an equal string from
				// another instance raises no event.
				if (_ChartName != value)
				{
					_ChartName = value;
					NotifyPropertyChanged("ChartName");
				}
			}
		}

		private string _ChartTitle;

		public string ChartTitle
		{
			get
			{
				return _ChartTitle;
			}
			set
			{
				if (_ChartTitle != value)
				{
					_ChartTitle = value;
					NotifyPropertyChanged("ChartTitle");
				}
			}
		}

		private string _ChartSubtitle;

		public string ChartSubtitle
		{
			get
			{
				return _ChartSubtitle;
			}
			set
			{
				if (_ChartSubtitle != value)
				{
					_ChartSubtitle = value;
					NotifyPropertyChanged("ChartSubtitle");
				}
			}
		}

		private int _intRow;

		public int intRow
		{
			get
			{
				return _intRow;
			}
			set
			{
				if (_intRow != value)
				{
					_intRow = value;
					NotifyPropertyChanged("intRow");
				}
			}
		}

		private int _intColumn;

		public int intColumn
		{
			get
			{
				return _intColumn;
			}
			set
			{
				if (_intColumn != value)
				{
					_intColumn = value;
					NotifyPropertyChanged("intColumn");
				}
			}
		}

		private string _ChartType;

		public string ChartType
		{
			get
			{
				return _ChartType;
			}
			set
			{
				if (_ChartType != value)
				{
					_ChartType = value;
					NotifyPropertyChanged("ChartType");
				}
			}
		}

		private int _intDataAmountValue;

		public int intDataAmountValue
		{
			get
			{
				return _intDataAmountValue;
			}
			set
			{
				if (_intDataAmountValue != value)
				{
					_intDataAmountValue = value;
					NotifyPropertyChanged("intDataAmountValue");
				}
			}
		}

		private string _RefreshUnitOfMeasure;

		public string RefreshUnitOfMeasure
		{
			get
			{
				return _RefreshUnitOfMeasure;
			}
			set
			{
				if (_RefreshUnitOfMeasure != value)
				{
					_RefreshUnitOfMeasure = value;
					NotifyPropertyChanged("RefreshUnitOfMeasure");
				}
			}
		}

		private int _intRefreshValue;

		public int intRefreshValue
		{
			get
			{
				return _intRefreshValue;
			}
			set
			{
				if (_intRefreshValue != value)
				{
					_intRefreshValue = value;
					NotifyPropertyChanged("intRefreshValue");
				}
			}
		}

		private string _DataAmountUnitOfMeasure;

		public string DataAmountUnitOfMeasure
		{
			get
			{
				return _DataAmountUnitOfMeasure;
			}
			set
			{
				if (_DataAmountUnitOfMeasure != value)
				{
					_DataAmountUnitOfMeasure = value;
					NotifyPropertyChanged("DataAmountUnitOfMeasure");
				}
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Writes a trace line only when at least one handler is attached, then raises the event;
		/// with no handlers the null-conditional invoke does nothing.
		/// </summary>
		private void NotifyPropertyChanged(string property)
		{
			if (PropertyChanged != null)
			{
				Trace.WriteLine("ConfigurationData.PropertyChanged is not null: " + property);
			}
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
		}
	}

	public class SeriesData : INotifyPropertyChanged
	{
		private string _DisplayName;

		public string DisplayName
		{
			get
			{
				return _DisplayName;
			}
			set
			{
				if (_DisplayName != value)
				{
					_DisplayName = value;
					NotifyPropertyChanged("DisplayName");
				}
			}
		}

		/// <summary>
		/// The backing field is public, so writing it directly bypasses the setter and raises no
		/// change event.
		/// </summary>
		public string _Description;

		public string Description
		{
			get
			{
				return _Description;
			}
			set
			{
				if (_Description != value)
				{
					_Description = value;
					NotifyPropertyChanged("Description");
				}
			}
		}

		public System.Collections.ObjectModel.ObservableCollection<RemovableMediaDataClass> _Items;

		public System.Collections.ObjectModel.ObservableCollection<RemovableMediaDataClass> Items
		{
			get
			{
				return _Items;
			}
			// Unlike the other setters, this one raises the event even when the same collection is
			// assigned again. Adding or removing points inside the collection is reported by
			// ObservableCollection's own CollectionChanged, not by this event.
			set
			{
				_Items = value;
				NotifyPropertyChanged("Items");
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;
		private void NotifyPropertyChanged(string property)
		{
			if (PropertyChanged != null)
			{
				Trace.WriteLine("SeriesData.PropertyChanged is not null: " + property);
			}
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
		}
	}

	public class RemovableMediaDataClass : INotifyPropertyChanged, System.IEquatable<RemovableMediaDataClass>, System.IComparable
	{

		/// <summary>
		/// Category raises no change event, so views bound to it do not refresh when it changes. It
		/// is also the sole key used by Equals and CompareTo.
		/// </summary>
		public string Category { get; set; }

		private float _number;

		public float Number
		{
			get
			{
				return _number;
			}
			set
			{
				// Because NaN != NaN is true, assigning NaN again raises the event every time.
				if (_number != value)
				{
					_number = value;
					NotifyPropertyChanged("Number");
				}
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		private void NotifyPropertyChanged(string property)
		{
			if (PropertyChanged != null)
			{
				Trace.WriteLine("RemovableMediaDataClass.PropertyChanged is not null: " + property);
			}
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
		}

		/// <summary>
		/// Matches on category alone and ignores case, so "Disk" equals "DISK" whatever their
		/// numbers are. The other point must not be null, because its Category is read directly.
		/// </summary>
		public bool Equals(RemovableMediaDataClass other)
		{
			return string.Compare(Category, other.Category, true) == 0;
		}

		/// <summary>
		/// For another point, this compares the two Category strings with the case-sensitive,
		/// culture-aware string ordering, unlike Equals, which ignores case. Any other object is
		/// passed to string.CompareTo(object), which accepts a string or null and throws
		/// ArgumentException for other types.
		/// </summary>
		public int CompareTo(object obj)
		{
			RemovableMediaDataClass other = obj as RemovableMediaDataClass;
			return Category.CompareTo(other != null ? other.Category : obj);
		}
	}
}
