/*
 * Defines two value types that carry meter data as text. DMMChanConfig holds how one channel is
 * drawn and labelled on a chart, and DMMDataValue holds one channel reading. Each has a ToString
 * that writes its fields as comma-separated, single-quoted text and a constructor that reads that
 * text back in the same order. DMMData builds its text line from DMMDataValue.ToString and parses
 * it back through the implicit string conversion.
 */
using System.Windows.Forms.DataVisualization.Charting;
using System;
using System.Drawing;
using System.Globalization;

namespace GARMETIX.Spectrum.DFTools.DMM.Hardware
{
    //DMM channel display configuration
    public struct DMMChanConfig
    {
        #region Constructors...
        /// <summary>
        /// Each constructor assigns all five fields, as a struct constructor must; omitted
        /// arguments default to a black solid line and empty descriptions.
        /// </summary>
        public DMMChanConfig(string _name)
        {
            LineColor = Color.Black;
            lnStyle = ChartDashStyle.Solid;
            ChannelName = _name;
            SourceDesc = ValueDesc = string.Empty;
        }
        public DMMChanConfig(string _name, Color _color)
        {
            LineColor = _color;
            lnStyle = ChartDashStyle.Solid;
            ChannelName = _name;
            SourceDesc = ValueDesc = string.Empty;
        }

        public DMMChanConfig(string _name, Color _color, int _offset)
        {
            LineColor = _color;
            lnStyle = ChartDashStyle.Solid;
            ChannelName = _name;
            ValueDesc = SourceDesc = string.Empty;
        }

        public DMMChanConfig(string _name, string _valNm)
        {
            LineColor = Color.Black;
            lnStyle = ChartDashStyle.Solid;
            ChannelName = _name;
            ValueDesc = _valNm;
            SourceDesc = string.Empty;
        }

        public DMMChanConfig(string _name, string _valNm, Color _color)
        {
            LineColor = _color;
            lnStyle = ChartDashStyle.Solid;
            ChannelName = _name;
            ValueDesc = _valNm;
            SourceDesc = string.Empty;
        }

        public DMMChanConfig(string _name, string _valNm, Color _color, ChartDashStyle _lnStyle)
        {
            LineColor = _color;
            lnStyle = _lnStyle;
            ChannelName = _name;
            ValueDesc = _valNm;
            SourceDesc = string.Empty;
        }

        public DMMChanConfig(string _name, string _valNm, string _srcNm)
        {
            LineColor = Color.Black;
            lnStyle = ChartDashStyle.Solid;
            ChannelName = _name;
            ValueDesc = _valNm;
            SourceDesc = _srcNm;
        }

        public DMMChanConfig(string _name, string _valNm, string _srcNm, Color _color)
        {
            LineColor = _color;
            lnStyle = ChartDashStyle.Solid;
            ChannelName = _name;
            ValueDesc = _valNm;
            SourceDesc = _srcNm;
        }

        public DMMChanConfig(string _name, string _valNm, string _srcNm, Color _color, ChartDashStyle _lnStyle)
        {
            LineColor = _color;
            lnStyle = _lnStyle;
            ChannelName = _name;
            ValueDesc = _valNm;
            SourceDesc = _srcNm;
        }
        #endregion

        #region Fields...
        public Color LineColor;
        public ChartDashStyle lnStyle;
        public string ChannelName;
        public string ValueDesc;
        public string SourceDesc;
        #endregion

        #region Type Conversions...

        /// <summary>
        /// Writes five quoted fields in the order the string-array constructor reads them: color
        /// name, line style, channel name, value and source descriptions, e.g.
        /// 'Red','Solid','ERROR','',''.
        /// </summary>
        public override string ToString()
        {
            return string.Empty +
                "'" + LineColor.Name + "'" + "," +
                "'" + lnStyle.ToString() + "'" + "," +
                "'" + ChannelName + "'" + "," +
                "'" + ValueDesc + "'" + "," +
                "'" + SourceDesc + "'";
        }

        /// <summary>
        /// Expects at least five elements, each with its surrounding single quotes trimmed; the
        /// style name is parsed case-sensitively, and an unknown name makes Enum.Parse throw.
        /// </summary>
        public DMMChanConfig(string[] input)
        {
            LineColor = Color.FromName(input[0].Trim('\''));
            lnStyle = (ChartDashStyle)Enum.Parse(typeof(ChartDashStyle), input[1].Trim('\''));
            ChannelName = input[2].Trim('\'');
            ValueDesc = input[3].Trim('\'');
            SourceDesc = input[4].Trim('\'');
        }
        #endregion
    }

    //DMM reading of a single channel
    public struct DMMDataValue
    {
        #region Fields...
        public DMMHardware.DMMChannels DMMChannel;
        public double DMMLevel;
        /// <summary>
        /// Null in a default-constructed value; ToString then writes ''.
        /// </summary>
        public string DMMDescription;
        #endregion

        #region Constructors...
        public DMMDataValue(DMMHardware.DMMChannels _DMMChannel, double _DMMLevel)
        {
            DMMChannel = _DMMChannel;
            DMMLevel = _DMMLevel;
            DMMDescription = string.Empty;
        }

        public DMMDataValue(DMMHardware.DMMChannels _DMMChannel, double _DMMLevel, string _DMMDesc)
        {
            DMMChannel = _DMMChannel;
            DMMLevel = _DMMLevel;
            DMMDescription = _DMMDesc;
        }
        #endregion

        #region Type Conversions...
        /// <summary>
        /// Needs exactly three comma-separated parts, otherwise it throws InvalidCastException. The
        /// channel name is matched case-insensitively and the level is read with the invariant
        /// culture, matching ToString.
        /// </summary>
        public DMMDataValue(string input)
        {
            string[] parts = input.Split(',');
            if (parts.Length == 3)
            {
                DMMChannel = (DMMHardware.DMMChannels)Enum.Parse(typeof(DMMHardware.DMMChannels), parts[0].Trim('\''), true);
                DMMLevel = Convert.ToDouble(parts[1], CultureInfo.InvariantCulture);
                DMMDescription = parts[2].Trim('\'');
                return;
            }
            throw new InvalidCastException("DMMDataValue has wrong number of values, aborting...");
        }

        /// <summary>
        /// Lets a string be cast or assigned directly to a DMMDataValue, as
        /// DMMData.ValuesFromString does; a parse failure surfaces as an exception from the cast.
        /// </summary>
        public static implicit operator DMMDataValue(string input)
        {
            return new DMMDataValue(input);
        }

        /// <summary>
        /// Writes the invariant-culture level unquoted between the quoted channel and description;
        /// channel R1, level 1.5 and description x give 'R1',1.5,'x'.
        /// </summary>
        public override string ToString()
        {
            return "'" + DMMChannel.ToString() + "'," + DMMLevel.ToString(CultureInfo.InvariantCulture) + ",'" + DMMDescription + "'";
        }
        #endregion
    }
}
