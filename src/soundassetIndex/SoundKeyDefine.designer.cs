namespace soundassetIndex {
	using ReaL;

} // soundassetIndex
