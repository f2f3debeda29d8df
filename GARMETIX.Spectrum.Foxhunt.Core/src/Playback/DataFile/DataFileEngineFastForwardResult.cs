/*
 * Holds the result of a fast-forward step in data-file playback. It carries either one DF or one
 * GPS record, tagged with its type and the record's added time, or a list of GPSDFPair groups that
 * each put DF records under one GPS record.
 */
using System;
using System.Collections.Generic;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;
using GARMETIX.Spectrum.DFTools.GPS;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile
{
	public class DataFileEngineFastForwardResult
	{
		public DataFileEngineFastForwardResult(Int32 id)
		{
			this.ID = id;
			this.Pairs = new List<GPSDFPair>();
		}

		/// <summary>
		/// Keeps the caller's list as is. The record-based constructors leave Pairs null, and the
		/// pair-based constructors leave Type at its default and Time unset.
		/// </summary>
		public DataFileEngineFastForwardResult(Int32 id, List<GPSDFPair> pairs)
		{
			this.ID = id;
			this.Pairs = pairs;
		}

		public DataFileEngineFastForwardResult(Int32 id, DFData data)
		{
			this.ID = id;
			this.Type = DataType.DF;
			this.DF = data;
			this.Time = this.DF.AddedTime;
		}

		public DataFileEngineFastForwardResult(Int32 id, DataType type, GPSData data)
		{
			this.ID = id;
			this.Type = DataType.GPS;
			this.GPS = data;
			this.Time = this.GPS.AddedTime;
		}
		
		public DFData DF { get; set; }
		public GPSData GPS { get; set; }
		public Int32 ID { get; private set; }
		public List<GPSDFPair> Pairs {get; set;}
		public DateTime Time { get; set; }
		public DataType Type { get; set; }
	}

	public class GPSDFPair
	{
		public GPSDFPair()
		{
			this.DF = new List<DFData>();
		}

		public GPSDFPair(GPSData gps)
		{
			this.GPS = gps;
			this.DF = new List<DFData>();
		}

		public GPSDFPair(GPSData gps, List<DFData> df)
		{
			this.GPS = gps;
			this.DF = df;
		}
		public List<DFData> DF { get; set; }
		public GPSData  GPS { get; set; }
	}
}
