using System;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// Manages a layered composite
	/// </summary>
	public interface ILayeredComposite : Velneto.RetailPlatform.Input.IRenderable
	{
		/// <summary/>
		ILayeredComposite Clone();

		/// <summary>
        /// Determines the index of a specified layer in the composite.
		/// </summary>
        /// <param name="obj"><see cref="ILayeredObject"/> to locate in the
		/// composite</param>
		/// <returns>The index of layer if found in the list; otherwise,
		/// -1</returns>
		int GetLayeredObject(ILayeredObject obj);

		/// <summary>
		/// Inserts a layer into a composite at the specified index.
		/// </summary>
		/// <param name="obj"><see cref="ILayeredObject"/> to insert</param>
		/// <param name="index">The index at which obj should be inserted</param>
        /// <exception cref="ArgumentNullException"><paramref name="obj"/> is a
		/// null reference</exception> 
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="index"/>
		/// is less than zero or greater than <see cref="LayeredObjectCount"/>
		/// </exception>
		bool InsertLayeredObject(ILayeredObject obj, int index);

		/// <summary>
		/// Returns the number of layers contained in the composite.
		/// </summary>
		int LayeredObjectCount { get; }

		/// <summary>
		/// Removes a layer from the composite.
		/// </summary>
		/// <param name="index">The index of the layer.</param>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="index"/>
        /// is less than zero or greater than or equal to 
        /// <see cref="LayeredObjectCount"/></exception>
		bool RemoveLayeredObject(int index);
        /// <remarks>
        /// Resets the composite by removing all layer. 
        /// </remarks>
        bool RemoveLayeredObjects();

        /// <summary>
        /// Gets or sets the background layer.
        /// </summary>
        ILayeredBackground Background { get; set; }

        /// <summary>
        /// Insert a layer into the composite at the specified index.
        /// </summary>
        /// <param name="obj">layer to insert</param>
        /// <returns>true if the layer is added</returns>
        bool AddLayeredObject(ILayeredObject obj);

        /// <summary>
        /// Retrieves a layer at the given index.
        /// </summary>
        /// <param name="index">The position of the composite in the layer.</param>
        /// <returns>the <see cref="ILayeredObject"/> if the index is greater
        /// than zero otherwise null</returns>
        ILayeredObject GetLayeredObject(int index);

        /// <summary>
        /// Moves a layer to the specified position in the composite.
        /// </summary>
        /// <param name="objectIndex">layer index to move</param>
        /// <param name="numLayersToMove">number layers to move</param>
        /// <returns>true if move was a success, otherwise false</returns>
        bool MoveLayeredObject(int objectIndex, int numLayersToMove);
	}
}
