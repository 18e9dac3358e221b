UiManager = {}
