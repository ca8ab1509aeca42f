using System;

namespace Quavivel.AlphabetMatch.Model
{
    /// <summary>
    /// A label for a card
    /// </summary>
    class Card
    {
        private CardType _cardType;
        private int _imageSource;
        private string _letter;

        /// <summary>
        /// Type of a card. <see cref="CardType"/> Letter/Image
        /// </summary>
        public CardType CardType
        {
            get
            {
                return _cardType;
            }
            set
            {
                _cardType = value;
            }
        }

        /// <summary>
        /// Pointer to an image source. For images only.
        /// </summary>
        public int ImageSource
        {
            get
            {
                return _imageSource;
            }
            set
            {
                if (_imageSource != value)
                {
                    _imageSource = value;
                }
            }
        }

        /// <summary>
        /// Letter. For letters only.
        /// </summary>
        public string Letter
        {
            get
            {
                return _letter;
            }
            set
            {
                _letter = value;
            }
        }

        /// <summary>
        /// If the card has been matched with its pair.
        /// </summary>
        public bool HasBeenMatched { get; set; }

        /// <summary>
        /// Resource Id for sound
        /// </summary>
        public int SoundSource { get; private set; }

        /// <summary>
        /// Image or letter is fixed here; letter or image data is set afterwards through the
        /// properties.
        /// </summary>
        public Card(CardType cardType, int soundSource) : base()
        {
            _cardType = cardType;
            SoundSource = soundSource;
        }

        /// <summary>
        /// Hashes only the letter; a card with no letter hashes to 0.
        /// </summary>
        public override int GetHashCode()
        {
            return _letter?.GetHashCode() ?? 0;
        }

        /// <summary>
        /// Compares the data in the cards and determine if they are the same or not.
        /// </summary>
        public override bool Equals(object obj)
        {
            var card = obj as Card;
            if (card == null)
            {
                return false;
            }
            // Only the data matching this card's type is compared, so a letter card and an image
            // card with the same letter are equal when this card is the letter.
            switch (_cardType)
            {
                case CardType.Image:
                    return _imageSource == card._imageSource;
                case CardType.Letter:
                    return _letter == card._letter;
                default:
                    return false;
            }
        }
    }
}
