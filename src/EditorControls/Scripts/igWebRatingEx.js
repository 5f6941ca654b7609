// Registered beside igWebRating.js when the rating renders as HTML5; the client type WebRating
// is declared there, so this script adds nothing.
