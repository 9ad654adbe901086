<!-- Stand-in for the web sites the program names; invented test data. -->
<html><head><title>号码归属地</title></head><body>本地测试页：号码归属地</body></html>
