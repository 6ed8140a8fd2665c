// The function that ExampleJsInterop.Prompt calls.
window.exampleJsFunctions = {
    showPrompt: function (message) {
        return prompt(message, "Type anything here");
    }
};
