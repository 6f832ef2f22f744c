/*
 * Reads and edits tagged data blocks in the developer directory of TGA files. The directory is
 * found through the 26-byte TGA 2.0 footer at the end of the file, which holds the directory
 * offset, the extension area offset and an 18-byte TRUEVISION-XFILE signature.
 * MisarioImageFooterInfo keeps a per-file cache of tag/data pairs: the Add methods fill it, and
 * WriteTagCache flushes it through WriteFooterTags, which rebuilds the whole file in memory and
 * rewrites it. GetDevData, HasDataForTag and SetDevData reopen the file on every call and ignore
 * the cache. PerspectiveMatrix decodes a 194-byte calibration block, and small shared holder
 * classes keep a matrix, an image size and coordinates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Leadtools;
using Leadtools.Codecs;
using System.Runtime.InteropServices;

namespace Imaging.Reports
{
	/// <summary>
	/// Edits one TGA file's developer tags through a cache that holds at most one entry per tag,
	/// because every method that adds an entry first calls RemoveTagFromCache for that tag.
	/// </summary>
	public class MisarioImageFooterInfo
	{
		/// <summary>
		/// Path given at construction; every file operation opens this path anew.
		/// </summary>
		private string _FileName = "";
		/// <summary>
		/// Pending tag blocks, written only when WriteTagCache is called and not cleared
		/// afterwards.
		/// </summary>
		private List<DevDataEntry> _FooterTagCache = new List<DevDataEntry>();

		public MisarioImageFooterInfo(string imageFileName)
		{
			_FileName = imageFileName;
		}

		/// <summary>
		/// Fills the cache from the file by calling GetDevData once per VeltalorFooterTag value, so
		/// the file is opened once per enum member. Tags found in the file replace any cached entry
		/// with the same tag, and tags that are absent leave the cache unchanged. Nothing happens
		/// when the path is empty or the file does not exist.
		/// </summary>
		public void LoadExistingTags()
		{
			if (_FileName != "" && File.Exists(_FileName))
			{
				byte[] data;
				DevDataEntry devData;

				foreach (VeltalorFooterTag tag in Enum.GetValues(typeof(VeltalorFooterTag)))
				{
					if (GetDevData(tag, out data))
					{
						devData = new DevDataEntry();
						devData.tag = tag;
						devData.Data = data;
						RemoveTagFromCache(tag);
						_FooterTagCache.Add(devData);
					}
				}
			}
		}

		public void ClearTagCache()
		{
			_FooterTagCache = new List<DevDataEntry>();
		}

		/// <summary>
		/// Removes only the first entry with this tag, which is enough given the one-entry-per-tag
		/// rule the adders keep.
		/// </summary>
		public void RemoveTagFromCache(VeltalorFooterTag tag)
		{
			DevDataEntry Entry = null;
			foreach (DevDataEntry entry in _FooterTagCache)
			{
				if (entry.tag == tag)
				{
					Entry = entry;
					break;
				}
			}
			if (Entry != null)
			{
				_FooterTagCache.Remove(Entry);
			}
		}

		public Boolean WriteTagCache()
		{
			return WriteTagCache(null);
		}

		/// <summary>
		/// Returns false without touching the file when the cache is empty. Otherwise it copies the
		/// entries into an array in cache order, and that order decides where new tags are
		/// appended. When modifiedImage is not null, it replaces the image bytes.
		/// </summary>
		public Boolean WriteTagCache(RasterImage modifiedImage)
		{
			if (_FooterTagCache.Count == 0)
			{
				return false;
			}

			DevDataEntry[] footers = new DevDataEntry[_FooterTagCache.Count];
			for (int n = 0; n < _FooterTagCache.Count; n++)
			{
				footers[n] = _FooterTagCache[n];
			}
			return WriteFooterTags(footers, modifiedImage);
		}

		/// <summary>
		/// Stores the caller's entry object itself, unlike the byte-array adders below, which copy
		/// their input.
		/// </summary>
		public void AddFooterTagToCache(DevDataEntry entry)
		{
			RemoveTagFromCache(entry.tag);
			_FooterTagCache.Add(entry);
		}

		public void AddAnnotationTag(byte[] data)
		{
			DevDataEntry devEntryTag = new DevDataEntry();
			devEntryTag.tag = VeltalorFooterTag.ANNOTATION_TAG;
			// The input is copied, so later changes to the caller's array do not affect the cached
			// block.
			byte[] buf = new byte[data.Length];
			data.CopyTo(buf, 0);
			devEntryTag.Data = buf;
			RemoveTagFromCache(VeltalorFooterTag.ANNOTATION_TAG);
			_FooterTagCache.Add(devEntryTag);
		}

		public void AddMeasurementsTag(byte[] data)
		{
			DevDataEntry devEntryTag = new DevDataEntry();
			devEntryTag.tag = VeltalorFooterTag.IMAGE_MEASUREMENTS_TAG;
			byte[] buf = new byte[data.Length];
			data.CopyTo(buf, 0);
			devEntryTag.Data = buf;
			RemoveTagFromCache(VeltalorFooterTag.IMAGE_MEASUREMENTS_TAG);
			_FooterTagCache.Add(devEntryTag);
		}

		/// <summary>
		/// Builds a fixed 24-byte calibration block whose first 4 bytes are the float -1 as
		/// produced by BitConverter and whose remaining 20 bytes are zero.
		/// </summary>
		public void AddDPICalibrationTag()
		{
			DevDataEntry devEntryTag = new DevDataEntry();
			devEntryTag.tag = VeltalorFooterTag.IMAGE_CALIBRATION_TAG;
			byte[] buf = new byte[24];
			byte[] fField = BitConverter.GetBytes((float)-1);
			fField.CopyTo(buf, 0);
			devEntryTag.Data = buf;
			RemoveTagFromCache(VeltalorFooterTag.IMAGE_CALIBRATION_TAG);
			_FooterTagCache.Add(devEntryTag);
		}

		public void AddCalibrationTag(byte[] data)
		{
			DevDataEntry devEntryTag = new DevDataEntry();
			devEntryTag.tag = VeltalorFooterTag.IMAGE_CALIBRATION_TAG;
			byte[] buf = new byte[data.Length];
			data.CopyTo(buf, 0);
			devEntryTag.Data = buf;
			RemoveTagFromCache(VeltalorFooterTag.IMAGE_CALIBRATION_TAG);
			_FooterTagCache.Add(devEntryTag);
		}

		/// <summary>
		/// Packs up to 40 names into a fixed block of 40 slots of 260 bytes each (10400 bytes).
		/// Each name's ASCII bytes start at its slot and the rest of the slot stays zero. For
		/// example, 3 names fill slots starting at 0, 260 and 520, and slots 3 to 39 stay all zero.
		/// </summary>
		public void AddImageLinksTag(string[] linkFiles)
		{
			DevDataEntry devEntryTag = new DevDataEntry();
			devEntryTag.tag = VeltalorFooterTag.IMAGE_MULTI_IMAGE_LINKS;
			devEntryTag.Data = new byte[40 * 260];

			ASCIIEncoding AE = new System.Text.ASCIIEncoding();
			int offset = 0;
			int numFiles = Math.Min(40, linkFiles.Length);
			for (int n = 0; n < numFiles; n++)
			{
				byte[] f = AE.GetBytes(linkFiles[n]);
				f.CopyTo(devEntryTag.Data, offset);
				offset += 260;
			}
			RemoveTagFromCache(VeltalorFooterTag.IMAGE_MULTI_IMAGE_LINKS);
			_FooterTagCache.Add(devEntryTag);
		}

		/// <summary>
		/// Encodes the stamp image with LEADTOOLS as Cmp at 24 bits per pixel into memory, then
		/// caches the stream's buffer as the stamp block.
		/// </summary>
		public void AddStampImageTag(RasterImage stamp)
		{
			RasterCodecs codecs = new RasterCodecs();
			MemoryStream ms = new MemoryStream();
			codecs.Save(stamp, ms, RasterImageFormat.Cmp, 24);

			byte[] imgBuffer = ms.GetBuffer();

			DevDataEntry entry = new DevDataEntry();
			entry.tag = VeltalorFooterTag.STAMP_BITMAP_TAG;
			entry.Data = imgBuffer;
			RemoveTagFromCache(VeltalorFooterTag.STAMP_BITMAP_TAG);
			_FooterTagCache.Add(entry);
			
			codecs.Dispose();
		}

		public void AddImageTitleTag(String imageTitle)
		{
			ASCIIEncoding AE = new System.Text.ASCIIEncoding();
			// A zero byte is appended, so the stored block is the title's ASCII bytes plus one.
			byte[] arTitle = AE.GetBytes(imageTitle + "\0");
			DevDataEntry devEntryTag = new DevDataEntry();
			devEntryTag.tag = VeltalorFooterTag.TITLE_TAG;
			devEntryTag.Data = arTitle;
			RemoveTagFromCache(VeltalorFooterTag.TITLE_TAG);
			_FooterTagCache.Add(devEntryTag);
		}

		public void AddReportLinkTag(string reportFile)
		{
			ASCIIEncoding AE = new System.Text.ASCIIEncoding();
			byte[] fileBytes = AE.GetBytes(reportFile + "\0");
			DevDataEntry devEntryTag = new DevDataEntry();
			devEntryTag.tag = VeltalorFooterTag.REPORT_LINK_TAG;
			devEntryTag.Data = fileBytes;
			RemoveTagFromCache(VeltalorFooterTag.REPORT_LINK_TAG);
			_FooterTagCache.Add(devEntryTag);
		}

		/// <summary>
		/// Writes the given entries straight to the file, keeping the image bytes unchanged.
		/// </summary>
		public Boolean WriteFooterTags(DevDataEntry[] devEntryItems)
		{
			return WriteFooterTags(devEntryItems, null);
		}

		/// <summary>
		/// Returns true after a rewrite, or when an existing directory would stay empty. Returns
		/// false when the file cannot be opened, when a stored offset or size points outside the
		/// file, or when any exception is thrown, because the catch below swallows it.
		/// </summary>
		public Boolean WriteFooterTags(DevDataEntry[] devEntryItems, RasterImage modifiedImage)
		{
			TGA_Footer TGAFooter = new TGA_Footer();
			TGAFooter.Signature = new byte[18];
			BinaryWriter bw = null;
			BinaryReader br = null;
			int nFile = 0;
			try
			{
				FileStream fs = new FileStream(_FileName, FileMode.Open, FileAccess.ReadWrite);
				// Reads the 26-byte footer: a 4-byte developer directory offset, a 4-byte
				// extension area offset and an 18-byte signature.
				fs.Seek(-26, SeekOrigin.End);
				br = new BinaryReader(fs);
				TGAFooter.DevDirOffset = br.ReadInt32();
				TGAFooter.ExtAreaOffset = br.ReadInt32();
				TGAFooter.Signature = br.ReadBytes(18);
				string Sig = Encoding.ASCII.GetString(TGAFooter.Signature);
				if (Sig.StartsWith("TRUEVISION-XFILE") == true)
				{
					// When the footer exists, the complete new file is assembled in this memory
					// stream before the original is overwritten.
					MemoryStream ms = new MemoryStream();
					BinaryWriter ms_bw = new BinaryWriter(ms);

					// The directory offset must leave room for the 2-byte entry count.
					if (!IsInsideStream(fs, TGAFooter.DevDirOffset, 2))
					{
						return false;
					}
					fs.Seek(0, SeekOrigin.Begin);
					br = new BinaryReader(fs);
					// Every byte before the old directory counts as image data and is kept as it
					// is, unless a modified image replaces it.
					byte[] rawImageData = br.ReadBytes(TGAFooter.DevDirOffset);
					if (modifiedImage == null)
					{
						ms_bw.Write(rawImageData);
					}
					else
					{
						RasterCodecs codecs = new RasterCodecs();
						// The replacement image is encoded as 24-bit Cmp, so the directory is
						// placed after the new encoding.
						codecs.Save(modifiedImage, ms_bw.BaseStream, RasterImageFormat.Cmp, 24);
					}

					br.BaseStream.Seek(TGAFooter.DevDirOffset, SeekOrigin.Begin);
					Int16 numEntries = br.ReadInt16();
					// Entries whose tag the directory lacks are appended after the file's own.
					List<DevDataEntry> addedItems = new List<DevDataEntry>(devEntryItems);
					// Each directory entry is 10 bytes: a 2-byte tag, then a 4-byte offset and a
					// 4-byte size, which the ReadBytes(8) below skips.
					for (int nItem = 0; nItem < numEntries; nItem++)
					{
						Int16 fileTag = br.ReadInt16();
						br.ReadBytes(8);
						addedItems.RemoveAll(entry => (Int16)entry.tag == fileTag);
					}
					// Rewinds to the first entry so the loop below can read the entries again with
					// their offsets and sizes.
					br.BaseStream.Seek(TGAFooter.DevDirOffset + 2, SeekOrigin.Begin);
					// When both the file and the request hold no entries, nothing is written, yet
					// true is returned.
					if (numEntries + addedItems.Count > 0)
					{
						// The directory follows the (possibly new) image bytes; blocks are packed
						// back to back after the count and the entries, in entry order.
						TGAFooter.DevDirOffset = (int)ms.Length;
						ms_bw.Write((Int16)(numEntries + addedItems.Count));
						// Offset of the first data block, right after the 2-byte count and the
						// 10-byte entries. For example, a directory at 1000 with 3 entries gives
						// 1000 + 30 + 2 = 1032.
						nFile = TGAFooter.DevDirOffset + (numEntries + addedItems.Count) * 10 + 2;
						DevDirEntry[] devItems = new DevDirEntry[numEntries];
						for (int nItem = 0; nItem < numEntries; nItem++)
						{
							devItems[nItem] = new DevDirEntry();
							devItems[nItem].tag = br.ReadInt16();
							devItems[nItem].offset = br.ReadInt32();
							devItems[nItem].size = br.ReadInt32();
							// Every existing block must lie inside the file before any of it is
							// copied.
							if (!IsInsideStream(fs, devItems[nItem].offset, devItems[nItem].size))
							{
								return false;
							}
							bool tagWritten = false;
							// A requested entry with the same tag replaces the old block, so its
							// offset is nFile and its size is the new data length.
							foreach (DevDataEntry entry in devEntryItems)
							{
								if (devItems[nItem].tag == (Int16)entry.tag)
								{
									tagWritten = true;
									// tag is in our editing cache
									// write new tag and update new size
									ms_bw.Write(BitConverter.GetBytes((Int16)entry.tag));
									ms_bw.Write(BitConverter.GetBytes(nFile));
									ms_bw.Write(BitConverter.GetBytes(entry.Data.Length));
									nFile += entry.Data.Length;
									break;
								}
							}
							// Tags that were not requested keep their old size and receive a new
							// offset in the packed layout.
							if (tagWritten == false)
							{
								ms_bw.Write(BitConverter.GetBytes(devItems[nItem].tag));
								ms_bw.Write(BitConverter.GetBytes(nFile));
								ms_bw.Write(BitConverter.GetBytes(devItems[nItem].size));
								nFile += devItems[nItem].size;
							}
						}
						foreach (DevDataEntry entry in addedItems)
						{
							ms_bw.Write(BitConverter.GetBytes((Int16)entry.tag));
							ms_bw.Write(BitConverter.GetBytes(nFile));
							ms_bw.Write(BitConverter.GetBytes(entry.Data.Length));
							nFile += entry.Data.Length;
						}
						// Data blocks are written in the same order as the directory entries, so
						// each block lands at the offset computed above.
						for (int nItem = 0; nItem < numEntries; nItem++)
						{
							bool tagWritten = false;
							foreach (DevDataEntry entry in devEntryItems)
							{
								if (devItems[nItem].tag == (Int16)entry.tag)
								{
									// tag is in our editing cache
									// write new tag
									tagWritten = true;
									ms_bw.Write(entry.Data);
								}
							}
							if (tagWritten == false)
							{
								// copy the existing data over
								br.BaseStream.Seek(devItems[nItem].offset, SeekOrigin.Begin);
								ms_bw.Write(br.ReadBytes(devItems[nItem].size));
							}
							else
							{
								br.ReadBytes(devItems[nItem].size);
							}
						}
						foreach (DevDataEntry entry in addedItems)
						{
							ms_bw.Write(entry.Data);
						}
						// footer
						ms_bw.Write(BitConverter.GetBytes(TGAFooter.DevDirOffset));
						ms_bw.Write(BitConverter.GetBytes(TGAFooter.ExtAreaOffset));
						ms_bw.Write(TGAFooter.Signature);
						br.Close();

						// write out
						fs = new FileStream(_FileName, FileMode.Create, FileAccess.Write);
						ms.Seek(0, SeekOrigin.Begin);
						BinaryReader newbr = new BinaryReader(ms);
						fs.Write(newbr.ReadBytes((int)ms.Length), 0, (int)ms.Length);
						fs.Close();
					}
					return true;
				}
				// No signature was found, so a new directory and footer are appended after the
				// current file contents.
				TGAFooter.DevDirOffset = 0;
				TGAFooter.ExtAreaOffset = 0;
				ASCIIEncoding AE = new System.Text.ASCIIEncoding();
				// "TRUEVISION-XFILE" plus '.' and a zero byte gives the 18 bytes of a footer
				// signature.
				TGAFooter.Signature = AE.GetBytes("TRUEVISION-XFILE.\0");

				// With a modified image, the file is first replaced by its 24-bit Cmp encoding,
				// and the directory follows it.
				if (modifiedImage != null)
				{
					fs.Close();
					fs = new FileStream(_FileName, FileMode.Create, FileAccess.Write);
					RasterCodecs codecs = new RasterCodecs();
					codecs.Save(modifiedImage, fs, RasterImageFormat.Cmp, 24);
				}
				TGAFooter.DevDirOffset = (int)fs.Seek(0, SeekOrigin.End);
				// An empty file gives offset 0 and is refused.
				if (TGAFooter.DevDirOffset <= 0)
				{
					fs.Close();
					return false;
				}
				bw = new BinaryWriter(fs);
				bw.Write((Int16)devEntryItems.Length);
				// Each entry takes 10 bytes (2 × 5). For example, 2 items at file length 5000 put
				// the first block at 5000 + 20 + 2 = 5022.
				int dirsize = devEntryItems.Length * 2 * 5;
				nFile = TGAFooter.DevDirOffset + dirsize + 2;

				for (int n = 0; n < devEntryItems.Length; n++)
				{
					DevDirEntry entry = new DevDirEntry();
					entry.tag = (Int16)devEntryItems[n].tag;
					entry.offset = nFile;
					entry.size = devEntryItems[n].Data.Length;
					byte[] devTag = BitConverter.GetBytes(entry.tag);
					byte[] devOffset = BitConverter.GetBytes(entry.offset);
					byte[] devSize = BitConverter.GetBytes(entry.size);
					bw.Write(devTag);
					bw.Write(devOffset);
					bw.Write(devSize);
					nFile += devEntryItems[n].Data.Length;
				}
				for (int n = 0; n < devEntryItems.Length; n++)
				{
					bw.Write(devEntryItems[n].Data);
				}
				bw.Write(BitConverter.GetBytes(TGAFooter.DevDirOffset));
				bw.Write(BitConverter.GetBytes(TGAFooter.ExtAreaOffset));
				bw.Write(TGAFooter.Signature);
				bw.Close();
				return true;
			}
			catch { }
			finally
			{
				if (bw != null)
					bw.Close();
				if (br != null)
					br.Close();
			}
			return false;
		}

		public Boolean HasDataForTag(VeltalorFooterTag footerTag)
		{
			VeltalorFooterTag[] tags = new VeltalorFooterTag[1];
			tags[0] = footerTag;
			return HasDataForTag(tags);
		}

		/// <summary>
		/// True when any of the given tags has a directory entry with a nonzero size. It does not
		/// check that the block lies inside the file. It returns false when the file is missing,
		/// when the footer signature is absent, or when an exception is thrown.
		/// </summary>
		public Boolean HasDataForTag(VeltalorFooterTag[] footerTags)
		{
			TGA_Footer TGAFooter = new TGA_Footer();
			TGAFooter.Signature = new byte[18];
			BinaryReader br = null;
			try
			{
				FileStream fs = new FileStream(_FileName, FileMode.Open, FileAccess.Read);
				fs.Seek(-26, SeekOrigin.End);
				br = new BinaryReader(fs);
				TGAFooter.DevDirOffset = br.ReadInt32();
				TGAFooter.ExtAreaOffset = br.ReadInt32();
				TGAFooter.Signature = br.ReadBytes(18);
				StringBuilder sb = new StringBuilder();
				foreach (byte bt in TGAFooter.Signature)
				{
					// Each byte maps to one char, so the StartsWith test compares raw byte values.
					sb.Append((char)bt);
				}
				string Sig = sb.ToString();
				if (Sig.StartsWith("TRUEVISION-XFILE") == true)
				{
					br.BaseStream.Seek(TGAFooter.DevDirOffset, SeekOrigin.Begin);
					Int16 numEntries = br.ReadInt16();
					if (numEntries > 0)
					{
						DevDirEntry devItem = new DevDirEntry();
						for (int nItem = 0; nItem < numEntries; nItem++)
						{
							devItem.tag = br.ReadInt16();
							devItem.offset = br.ReadInt32();
							devItem.size = br.ReadInt32();
							foreach (VeltalorFooterTag footerTag in footerTags)
							{
								if (devItem.tag == (int)footerTag && devItem.size > 0)
								{
									br.Close();
									return true;
								}
							}
							devItem.size = 0;
						}
					}
				}
				br.Close();
				br = null;
			}
			catch { }
			finally
			{
				if (br != null)
					br.Close();
			}
			return false;
		}

		public Boolean ImageHasCephData()
		{
			// Each HasDataForTag call reopens and rescans the file, so this can read the directory
			// up to three times.
			if (HasDataForTag(VeltalorFooterTag.NEW_LM_TAG) || HasDataForTag(VeltalorFooterTag.LANDMARK_TAG) || HasDataForTag(VeltalorFooterTag.VAR_LM_TAG))
				return true;
			return false;
		}

		public Boolean ImageHasAnnotations()
		{
			if (HasDataForTag(VeltalorFooterTag.ANNOTATION_TAG))
				return true;
			return false;
		}

		public Boolean ImageHasMeasurements()
		{
			if (HasDataForTag(VeltalorFooterTag.IMAGE_MEASUREMENTS_TAG))
				return true;
			return false;
		}

		public Boolean ImageHasAnnotationsOrMeasurements()
		{
			VeltalorFooterTag[] tagsToTest = new VeltalorFooterTag[] { VeltalorFooterTag.IMAGE_MEASUREMENTS_TAG, VeltalorFooterTag.ANNOTATION_TAG };
			if (HasDataForTag(tagsToTest))
				return true;
			return false;
		}

		/// <summary>
		/// Reads a 16-bit value from the start of each of the two blocks. It returns true only when
		/// both tags exist and both values are at least 0; otherwise the missing or negative values
		/// stay at -1 or hold what was read.
		/// </summary>
		public Boolean GetTypeViewTags(out Int32 type, out Int32 view)
		{
			type = -1;
			view = -1;
			if (HasDataForTag(VeltalorFooterTag.PICTYPE_TAG) && HasDataForTag(VeltalorFooterTag.PICVIEW_TAG))
			{
				byte[] typeData;
				if (GetDevData(VeltalorFooterTag.PICTYPE_TAG, out typeData))
				{
					type = BitConverter.ToInt16(typeData, 0);
				}
				byte[] viewData;
				if (GetDevData(VeltalorFooterTag.PICVIEW_TAG, out viewData))
				{
					view = BitConverter.ToInt16(viewData, 0);
				}
			}
			if (type >= 0 && view >= 0)
				return true;
			return false;
		}

		public String GetImageTitle()
		{
			byte[] TitleData;
			if (GetDevData(VeltalorFooterTag.TITLE_TAG, out TitleData))
			{
				// Decodes the whole block as ASCII, including any zero byte stored at its end.
				return Encoding.ASCII.GetString(TitleData);
			}
			return "";
		}

		public String GetImageNotes()
		{
			byte[] notesData;
			if (GetDevData(VeltalorFooterTag.NOTES_TAG, out notesData))
			{
				return Encoding.ASCII.GetString(notesData);
			}
			return "";
		}

		public bool GetImageSize(out Int16 width, out Int16 height)
		{
			byte[] sizeData;
			if (GetDevData(VeltalorFooterTag.BITMAP_SIZE_TAG, out sizeData))
			{
				// The block holds a 16-bit width at byte 0 and a 16-bit height at byte 2.
				width = BitConverter.ToInt16(sizeData, 0);
				height = BitConverter.ToInt16(sizeData, 2);
				return true;
			}
			width = 0;
			height = 0;
			return false;
		}

		internal Boolean GetMatrix(out PerspectiveMatrix matrix)
		{
			byte[] matrixData;
			if (GetDevData(VeltalorFooterTag.MTX_TAG, out matrixData))
			{
				// Blocks shorter than 194 bytes make FromByteArray return null, and this method
				// then returns false.
				matrix = PerspectiveMatrix.FromByteArray(matrixData);
				if (matrix != null)
					return true;
				else
					return false;
			}
			matrix = null;
			return false;
		}

		/// <summary>
		/// Uses the same 260-byte slot layout as AddImageLinksTag but writes to the file at once
		/// through SetDevData and leaves the cache alone.
		/// </summary>
		public bool SetImageMultiLinks(string[] links)
		{
			ASCIIEncoding AE = new System.Text.ASCIIEncoding();
			byte[] imgLinks = new byte[40 * 260];
			int offset = 0;
			for (int n = 0; n < links.Length; n++)
			{
				byte[] f = AE.GetBytes(links[n]);
				f.CopyTo(imgLinks, offset);
				offset += 260;
			}
			return SetDevData(VeltalorFooterTag.IMAGE_MULTI_IMAGE_LINKS, imgLinks);
		}

		/// <summary>
		/// Returns the first directory entry for the tag that has a positive size. When that
		/// entry's range lies outside the file, the search stops and false is returned. On every
		/// failure devData is a 1-byte array, not null.
		/// </summary>
		public Boolean GetDevData(VeltalorFooterTag tag, out byte[] devData)
		{
			TGA_Footer TGAFooter = new TGA_Footer();
			TGAFooter.Signature = new byte[18];
			BinaryReader br = null;
			try
			{
				FileStream fs = new FileStream(_FileName, FileMode.Open, FileAccess.Read);
				fs.Seek(-26, SeekOrigin.End);
				br = new BinaryReader(fs);
				TGAFooter.DevDirOffset = br.ReadInt32();
				TGAFooter.ExtAreaOffset = br.ReadInt32();
				TGAFooter.Signature = br.ReadBytes(18);
				StringBuilder sb = new StringBuilder();
				foreach (byte bt in TGAFooter.Signature)
				{
					sb.Append((char)bt);
				}
				string Sig = sb.ToString();
				if (Sig.StartsWith("TRUEVISION-XFILE") == true)
				{
					br.BaseStream.Seek(TGAFooter.DevDirOffset, SeekOrigin.Begin);
					Int16 numEntries = br.ReadInt16();
					if (numEntries > 0)
					{
						DevDirEntry devItem = new DevDirEntry();
						for (int nItem = 0; nItem < numEntries; nItem++)
						{
							devItem.tag = br.ReadInt16();
							devItem.offset = br.ReadInt32();
							devItem.size = br.ReadInt32();
							if (devItem.tag == (int)tag && devItem.size > 0)
							{
								if (!IsInsideStream(br.BaseStream, devItem.offset, devItem.size))
								{
									break;
								}
								br.BaseStream.Seek(devItem.offset, SeekOrigin.Begin);
								devData = br.ReadBytes(devItem.size);
								br.Close();
								return true;
							}
						}
					}
				}
			}
			catch { }
			finally
			{
				if (br != null)
					br.Close();
			}
			devData = new byte[1];
			return false;
		}

		/// <summary>
		/// The size is checked against the remaining length, stream.Length - offset, so offset +
		/// size is never formed.
		/// </summary>
		private static bool IsInsideStream(Stream stream, long offset, long size)
		{
			return offset >= 0 && size >= 0 && size <= stream.Length - offset;
		}

		/// <summary>
		/// Writes one block directly to the file without using the cache.
		/// </summary>
		public Boolean SetDevData(VeltalorFooterTag tag, byte[] devData)
		{
			TGA_Footer TGAFooter = new TGA_Footer();
			TGAFooter.Signature = new byte[18];
			BinaryWriter bw = null;
			BinaryReader br = null;
			int nFile = 0;
			try
			{
				// open the file for reading and writing
				FileStream fs = new FileStream(_FileName, FileMode.Open, FileAccess.ReadWrite);

				// read the image footer
				fs.Seek(-26, SeekOrigin.End);
				br = new BinaryReader(fs);
				TGAFooter.DevDirOffset = br.ReadInt32();
				TGAFooter.ExtAreaOffset = br.ReadInt32();
				TGAFooter.Signature = br.ReadBytes(18);
				StringBuilder sb = new StringBuilder();
				foreach (byte bt in TGAFooter.Signature)
				{
					sb.Append((char)bt);
				}
				string Sig = sb.ToString();

				// does it have dev data in it?
				if (Sig.StartsWith("TRUEVISION-XFILE") == true)
				{
					// if so, keep all of the dev entries and replace or append this tag's block
					br.Close();
					DevDataEntry devEntry = new DevDataEntry();
					devEntry.tag = tag;
					devEntry.Data = devData;
					return WriteFooterTags(new DevDataEntry[] { devEntry });
				}
				// When no footer exists, a one-entry directory, the block and a new footer are
				// appended after the existing bytes.
				TGAFooter.DevDirOffset = 0;
				TGAFooter.ExtAreaOffset = 0;
				ASCIIEncoding AE = new System.Text.ASCIIEncoding();
				TGAFooter.Signature = AE.GetBytes("TRUEVISION-XFILE.\0");
				TGAFooter.DevDirOffset = (int)fs.Seek(0, SeekOrigin.End);
				if (TGAFooter.DevDirOffset <= 0)
				{
					fs.Close();
					return false;
				}
				bw = new BinaryWriter(fs);
				bw.Write((Int16)1);
				int dirsize = 1 * 2 * 5;
				// The block starts right after the count and the single entry: end of file + 10 +
				// 2.
				nFile = TGAFooter.DevDirOffset + dirsize + 2;

				DevDirEntry entry = new DevDirEntry();
				entry.tag = (Int16)tag;
				entry.offset = nFile;
				entry.size = devData.Length;
				byte[] devTag = BitConverter.GetBytes(entry.tag);
				byte[] devOffset = BitConverter.GetBytes(entry.offset);
				byte[] devSize = BitConverter.GetBytes(entry.size);
				bw.Write(devTag);
				bw.Write(devOffset);
				bw.Write(devSize);

				bw.Write(devData);
				bw.Write(BitConverter.GetBytes(TGAFooter.DevDirOffset));
				bw.Write(BitConverter.GetBytes(TGAFooter.ExtAreaOffset));
				bw.Write(TGAFooter.Signature);
				bw.Close();

				return true;
			}
			catch (FileNotFoundException)
			{
			}
			catch (Exception)
			{
			}
			finally
			{
				if (bw != null)
					bw.Close();
				if (br != null)
					br.Close();
			}
			return false;
		}
	}

	/// <summary>
	/// One tag and its raw block bytes, as cached and written by MisarioImageFooterInfo.
	/// </summary>
	public class DevDataEntry
	{
		public VeltalorFooterTag tag;
		public byte[] Data;
	}

	/// <summary>
	/// Calibration data: a 4×4 matrix, four absolute and four image coordinates, and a map type,
	/// decoded from a footer block.
	/// </summary>
	class PerspectiveMatrix
	{
		public double[,] m_a = new double[4, 4];
		public double[] m_abs_coords = new double[4];
		public double[] m_targa_coord = new double[4];
		public Int16 m_map_type;

		public Int16 SYS_MTX_MAP_TYPE = 10;
		public Int16 SYS_MTX_MAP_4P_TYPE = 11;
		public Int16 SYS_MTX_MAP_3P_TYPE = 12;
		public Int16 SYS_MTX_MAP_2P_TYPE = 13;
		public Int16 SYS_MTX_MAP_DPI_TYPE = 14;

		public PerspectiveMatrix()
		{
			InitToIdentity();
		}

		/// <summary>
		/// The first 16 doubles fill m_a row by row, so bytes 0 to 7 become m_a[0,0] and bytes 8 to
		/// 15 become m_a[0,1]. Together with the 8 coordinates and 2 bytes for the map type this
		/// gives 16×8 + 4×8 + 4×8 + 2 = 194 bytes.
		/// </summary>
		public PerspectiveMatrix(byte[] data)
		{
			InitToIdentity();
			// Buffers shorter than 194 bytes leave the identity values in place. The layout is 16
			// matrix doubles, then 4 absolute coordinates, then 4 image coordinates, then a 16-bit
			// map type.
			if (data.Length >= 194)
			{
				int offset = 0;
				for (int n = 0; n < 4; n++)
				{
					for (int m = 0; m < 4; m++)
					{
						m_a[n, m] = BitConverter.ToDouble(data, offset);
						offset += 8;
					}
				}
				for (int n = 0; n < 4; n++)
				{
					m_abs_coords[n] = BitConverter.ToDouble(data, offset);
					offset += 8;
				}
				for (int n = 0; n < 4; n++)
				{
					m_targa_coord[n] = BitConverter.ToDouble(data, offset);
					offset += 8;
				}
				m_map_type = BitConverter.ToInt16(data, offset);
				offset += 2;
			}
		}

		/// <summary>
		/// Makes m_a the identity matrix, sets every coordinate to 1 and sets the map type to
		/// SYS_MTX_MAP_TYPE.
		/// </summary>
		public void InitToIdentity()
		{
			m_map_type = SYS_MTX_MAP_TYPE;

			for (int i = 0; i < 4; i++)
			{
				for (int j = 0; j < 4; j++)
					if (i == j)
						m_a[i, j] = 1;
					else
						m_a[i, j] = 0;

				m_abs_coords[i] = 1;
				m_targa_coord[i] = 1;
			}
		}

		/* ========================================================================
		/*
		/*       Purpose: Setup 2D Calibration
		/*       from two painted lines with lengths measured along the actual ruler.
		/*       Length1 and Length2 are expected in the measurement units in use.
		/*
		/*       Procedural steps:
		/*       0) reset this matrix to identity (call InitToIdentity)
		/*       _ If line2 is closer to the x axis than line1 then swap line1 and line2.
		*/
		public bool SetFrom2DCalibration(double[] line1Pt1, double[] line1Pt2,
				 double[] line2Pt1, double[] line2Pt2,
				 double Length1, double Length2)
		{
			// Returns false without further changes when either line's squared length is below
			// 0.000001; the matrix has already been reset by then.
			InitToIdentity();

			double[] line1 = new double[2];
			double[] line2 = new double[2];
			double[] temp = new double[2];

			line1[0] = line1Pt2[0] - line1Pt1[0];
			line1[1] = line1Pt2[1] - line1Pt1[1];
			line2[0] = line2Pt2[0] - line2Pt1[0];
			line2[1] = line2Pt2[1] - line2Pt1[1];

			double length1_in = Length1;
			double length2_in = Length2;

			if (line1[0] * line1[0] + line1[1] * line1[1] < 0.000001)
				return false;

			else if (line2[0] * line2[0] + line2[1] * line2[1] < 0.000001)
				return false;

			// The line with the larger absolute cosine, which is the more horizontal one, becomes
			// line1 and supplies coordinates 0 and 2, and the given lengths are swapped with the
			// lines.
			if (Math.Abs(Math.Cos(Math.Atan2(line1[1], line1[0]))) <
	  	    Math.Abs(Math.Cos(Math.Atan2(line2[1], line2[0]))))
			{
				for (int dim = 0; dim < 2; dim++)
				{
					temp[dim] = line1[dim];
					line1[dim] = line2[dim];
					line2[dim] = temp[dim];
				}
				double tempd = length1_in;
				length1_in = length2_in;
				length2_in = tempd;
			}

			double length_targa1, length_targa2;

			/* find length relative to x,y axis */
			length_targa1 = Math.Sqrt(line1[0] * line1[0] + line1[1] * line1[1]);
			length_targa2 = Math.Sqrt(line2[0] * line2[0] + line2[1] * line2[1]);

			/* find the length of each line relative to that edge of
			/* the target.  A dot product indicates the amount of stretch.
			/* one dimension should be near zero if the assumption that */
			/* the lengths are compared relative to parallel lines on the ruler
			 holds. */
			double cosang;
			double stretch;

			// Example with no swap: line1 from (0,0) to (30,40) has a pixel length of 50 and a
			// cosine of 0.6. With Length1 = 10, m_abs_coords[0] is 6 and m_targa_coord[0] is 30.
			// The stretch is 10/6, which gives final values of 10 and 50.
			cosang = Math.Abs(Math.Cos(Math.Atan2(line1[1], line1[0])));
			m_abs_coords[0] = m_abs_coords[2] = length1_in * cosang;
			m_targa_coord[0] = m_targa_coord[2] = length_targa1 * cosang;

			// After the stretch is applied, m_abs_coords[0] always equals Length1, the value
			// passed in.
			stretch = Length1 / m_abs_coords[0];

			m_abs_coords[0] *= stretch; m_abs_coords[2] *= stretch;
			m_targa_coord[0] *= stretch; m_targa_coord[2] *= stretch;

			// The arguments to Atan2 are swapped here, so this is the cosine of the angle from the
			// y axis. A vertical line2 gives a cosine of 1.
			cosang = Math.Abs(Math.Cos(Math.Atan2(line2[0], line2[1])));
			m_abs_coords[1] = m_abs_coords[3] = length2_in * cosang;
			m_targa_coord[1] = m_targa_coord[3] = length_targa2 * cosang;

			stretch = Length2 / m_abs_coords[1];

			m_abs_coords[1] *= stretch; m_abs_coords[3] *= stretch;
			m_targa_coord[1] *= stretch; m_targa_coord[3] *= stretch;

			return true;
		}

		/*
		/*
		/* 		Purpose: Set the mapping from absolute instrument
		/*		measured coordinates to the target image
		*/
		public void SetAbsolute2DCalibration(double absX, double absY, double mapX, double mapY)
		{
			m_abs_coords[0] = absX;
			m_targa_coord[0] = mapX;

			m_abs_coords[2] = absX;
			m_targa_coord[2] = mapX;

			m_abs_coords[1] = absY;
			m_targa_coord[1] = mapY;

			m_abs_coords[3] = absY;
			m_targa_coord[3] = mapY;
		}

		public static PerspectiveMatrix FromByteArray(byte[] data)
		{
			// Returns null instead of an identity matrix when the block is too short to decode.
			if (data.Length < 194)
				return null;

			return new PerspectiveMatrix(data);
		}
	}

	/// <summary>
	/// Shared holder for one PerspectiveMatrix; the protected constructor limits creation to Get
	/// and derived classes.
	/// </summary>
	class GlobalPerspectiveMatrix
	{
		private static GlobalPerspectiveMatrix mSingleton = null;

		private PerspectiveMatrix mMatrix = new PerspectiveMatrix();

		protected GlobalPerspectiveMatrix()
		{
		}

		/// <summary>
		/// Creates the single instance on the first call and returns the same object on every later
		/// call.
		/// </summary>
		public static GlobalPerspectiveMatrix Get()
		{
			if (mSingleton == null)
			{
				mSingleton = new GlobalPerspectiveMatrix();
			}

			return mSingleton;
		}

		internal void SetPerspMatrix(PerspectiveMatrix matrix)
		{
			// Stores the given matrix reference, so later changes made through that reference are
			// seen by every caller of GetPerspMatrix.
			mMatrix = matrix;
		}

		internal PerspectiveMatrix GetPerspMatrix()
		{
			return mMatrix;
		}
	}

	/// <summary>
	/// Shared holder for one image size, which starts as an empty Size of 0 by 0.
	/// </summary>
	class GlobalImageSize
	{
		private static GlobalImageSize mSingleton = null;

		private System.Drawing.Size mSize = new System.Drawing.Size();

		protected GlobalImageSize()
		{
		}

		public static GlobalImageSize Get()
		{
			if (mSingleton == null)
			{
				mSingleton = new GlobalImageSize();
			}

			return mSingleton;
		}

		public void SetImageSize(System.Drawing.Size size)
		{
			mSize = size;
		}

		public System.Drawing.Size GetImageSize()
		{
			return mSize;
		}
	}

	class GlobalPerspXYZ
	{
		private static GlobalPerspXYZ mSingleton = null;

		/// <summary>
		/// Returns a lazily created shared instance.
		/// </summary>
		public static GlobalPerspXYZ Get()
		{
			if (mSingleton == null)
			{
				mSingleton = new GlobalPerspXYZ();
			}

			return mSingleton;
		}

		/// <summary>
		/// The getter returns the stored array itself, so a caller that changes its elements
		/// changes the shared value.
		/// </summary>
		public float[] XYZ
		{
			get { return coords; }
			set { coords = value; }
		}
		/// <summary>
		/// The default coordinates are 0, 0 and 1.
		/// </summary>
		private float[] coords = { 0.0f, 0.0f, 1.0f };
	}

	class GlobalHomogCoord
	{
		private static GlobalHomogCoord mSingleton = null;

		public static GlobalHomogCoord Get()
		{
			if (mSingleton == null)
			{
				mSingleton = new GlobalHomogCoord();
			}

			return mSingleton;
		}

		public float Coord
		{
			get { return mHomogCoord; }
			set { mHomogCoord = value; }
		}
		/// <summary>
		/// The coordinate starts at 1 until it is set.
		/// </summary>
		private float mHomogCoord = 1;
	}
}
