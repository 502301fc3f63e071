/*
 * Fills a gallery from the image files in a folder and caches each folder's list by path.
 * Subclasses call LoadItems, which loads or reuses the list and sets Items. The count, image and
 * screentip callbacks wired in the constructor all read that same list.
 */
using draterex.infra.exceptions;
using draterex.mso.ui.constants;
using global::System.Drawing;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace draterex.mso.ui.ribbon
{
	/// <summary>
	/// Загружает список элементов из сообщенной папки
	/// </summary>
	public class UxControlGalleryOfPng : UxControlGallery
	{
		protected List<UxGalleryOfPngItem> Items { get; set; } = new List<UxGalleryOfPngItem>();
		private Dictionary<string, List<UxGalleryOfPngItem>> cache = 
			new Dictionary<string, List<UxGalleryOfPngItem>>();

		public UxControlGalleryOfPng()
		{
			// Large 100 by 76 item tiles are the default; callers may change them after
			// construction.
			ItemWidth = 100;
			ItemHeight = 76;
			Size = EnumSize.large;
			GetItemCount = HandleGetItemCount;
			GetItemImage = HandleGetItemImage;
			GetItemScreentip = index => Items[index].Label;
		}
		protected void LoadGalleryItems(string galleryPath)
		{
			Debug.Assert(!string.IsNullOrEmpty(galleryPath));
			// A cached path reuses the same list instance, so later changes to Items also change
			// the cache.
			if (cache.ContainsKey(galleryPath)) Items = cache[galleryPath];
			else
			{
				var list = new List<UxGalleryOfPngItem>();
				if (string.IsNullOrEmpty(galleryPath))
					throw new AppException("galleryPath is null");
				if (Directory.Exists(galleryPath))
				{
					var dir = new DirectoryInfo(galleryPath);
					// Matching is case-sensitive: a file named a-B.PNG has Extension ".PNG" and is
					// skipped.
					var imageExtensions = new string[] { ".png", ".jpg" };
					var imageFiles = dir.EnumerateFiles()
						.Where(fi => imageExtensions.Contains(fi.Extension));
					if (imageFiles != null && imageFiles.Any())
					{
						list.AddRange(imageFiles.Select(f =>
							new UxGalleryOfPngItem(f)
						));
					}
				}
				cache.Add(galleryPath, list);
				Items = cache[galleryPath];
			}
		}

		protected bool LoadItems(string galleryPath)
		{
			if (!string.IsNullOrEmpty(galleryPath))
			{
				LoadGalleryItems(galleryPath);
				// Returns true only when the folder produced at least one image; a missing folder
				// yields an empty cached list and false.
				return Items.Count > 0;
			}
			else return false;
		}

		private int HandleGetItemCount()
		{
			return Items.Count;
		}
		private Bitmap HandleGetItemImage(int index)
		{
			return (Bitmap)Items[index].ImageData;
		}
	}
}
